//The start: builds the lobby scene and presses its buttons, as the engine and the network would
using System;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    //The lobby scene as the engine loads it, with the values its inspector holds
    public static NetworkMatchMaker BuildLobbyScene()
    {
        GameObject lobby = new GameObject();
        // AddComponent runs Awake at once, so SoundManager.Instance and ClientManager.instance
        // point at these components before any message is sent.
        lobby.AddComponent<SoundManager>().uiForward = lobby.AddComponent<AudioSource>();
        lobby.AddComponent<ClientManager>().localLabel = new Text();
        lobby.AddComponent<PhotonView>();
        NetworkMatchMaker matchMaker = lobby.AddComponent<NetworkMatchMaker>();
        // Sixteen names for four teams of four; the host test expects every slot to get a
        // different one.
        matchMaker.potatoPunNames = "Tater Spud Mash Chip Fry Hash Wedge Skin Rosti Latke Boxty Baker Jacket Tot Gnocchi Duchess".Split(' ');
        matchMaker.team1 = new int[4];
        matchMaker.team2 = new int[4];
        matchMaker.team3 = new int[4];
        matchMaker.team4 = new int[4];
        matchMaker.team1Names = new string[4];
        matchMaker.team2Names = new string[4];
        matchMaker.team3Names = new string[4];
        matchMaker.team4Names = new string[4];
        matchMaker.playerList = new PlayerList[4];
        for (int team = 0; team < 4; team++)
        {
            matchMaker.playerList[team] = lobby.AddComponent<PlayerList>();
            matchMaker.playerList[team].playerLabels = new Text[] { new Text(), new Text(), new Text(), new Text() };
        }
        return matchMaker;
    }

    public static void Main(string[] args)
    {
        // Host needs two arguments and join three: "host 3" passes, "join 2" shows the usage; the
        // Length check keeps empty input from reading args[0].
        if (args.Length < (args.Length > 0 && args[0] == "host" ? 2 : 3))
        {
            Console.WriteLine("usage: dotnet run -- host N | join TEAM NAME");
            return;
        }
        NetworkMatchMaker matchMaker = BuildLobbyScene();
        // As a first frame would, before any button; the tests expect this first OnGUI to connect
        // and print the client state.
        matchMaker.gameObject.SendMessage("OnGUI");
        if (args[0] == "host")
        {
            matchMaker.CreateRoom();
            // Joiners get IDs 2 to N+1 as the host holds ID 1: "host 3" connects players 2, 3 and
            // 4.
            for (int id = 2; id <= int.Parse(args[1]) + 1; id++)
            {
                matchMaker.gameObject.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer() { ID = id });
            }
            matchMaker.LoadNewScenePressed();
        }
        else
        {
            matchMaker.JoinClicked();
            // Handled as if the host's message had arrived, with the ID the join gave.
            matchMaker.BroadcastNewPlayersTeam(PhotonNetwork.player.ID, int.Parse(args[1]), args[2]);
            matchMaker.LoadToGameScene();
        }
        matchMaker.gameObject.SendMessage("OnGUI");
        for (int team = 0; team < 4; team++)
        {
            // Slots no one filled print as empty text between the commas.
            Console.WriteLine("Team " + (team + 1) + ": " + string.Join(", ", Array.ConvertAll(matchMaker.playerList[team].playerLabels, label => label.text)));
        }
        Console.WriteLine("Local label: " + ClientManager.instance.localLabel.text);
    }
}
