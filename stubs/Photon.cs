//Stand-in for Photon PUN and its server: one local client, no network, no other players in this process
using System.Linq;
using UnityEngine;

public enum PhotonTargets
{
    All,
    Others
}

public enum ClientState
{
    PeerCreated,
    JoinedLobby,
    Joined
}

public class PunRPC : System.Attribute
{
}

public class PhotonPlayer
{
    public int ID;
}

public class RoomOptions
{
    public bool isVisible;
    public byte maxPlayers;
}

public class TypedLobby
{
    public static TypedLobby Default = new TypedLobby();
}

public class PhotonView : MonoBehaviour
{
    //Writes what is sent; with All it is also called here
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        string line = "RPC " + methodName + " to " + target + ":";
        foreach (object parameter in parameters)
        {
            line += " " + (parameter is System.Array items ? "[" + string.Join(",", items.Cast<object>()) + "]" : parameter);
        }
        Debug.Log(line);
        if (target == PhotonTargets.All)
        {
            gameObject.SendMessage(methodName, parameters);
        }
    }
}

public static class PhotonNetwork
{
    public static bool automaticallySyncScene;
    public static bool isMessageQueueRunning = true;
    public static ClientState connectionStateDetailed;
    public static PhotonPlayer player = new PhotonPlayer();

    public static void ConnectUsingSettings(string gameVersion)
    {
        Debug.Log("Connected with game version " + gameVersion);
        connectionStateDetailed = ClientState.JoinedLobby;
    }

    public static void JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Debug.Log("Created room " + roomName + ", visible " + roomOptions.isVisible + ", for up to " + roomOptions.maxPlayers + " players");
        // Always creates, at once, with ID 1, and sends OnCreatedRoom to every scene object; in
        // PUN the room is joined or created later, after the server replies.
        player.ID = 1;
        connectionStateDetailed = ClientState.Joined;
        foreach (GameObject sceneObject in GameObject.scene.ToArray())
        {
            sceneObject.SendMessage("OnCreatedRoom");
        }
    }

    //Joins the room another client created
    public static void JoinRoom(string roomName)
    {
        Debug.Log("Joined room " + roomName);
        // Joins at once with a fixed ID 2 and no callback; in PUN the server assigns the ID later.
        player.ID = 2;
        connectionStateDetailed = ClientState.Joined;
    }

    public static void LoadLevel(int levelNumber)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(levelNumber);
    }
}
