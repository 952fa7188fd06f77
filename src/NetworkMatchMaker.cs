/*
 * Keeps one persistent Photon lobby object that connects on startup, joins or creates a single
 * fixed-name room, and splits players into four teams. Only the peer whose ID matches hostPlayer
 * assigns teams. Each newly connected player gets a random unused name and the next team slot in
 * turn, and that assignment is sent to the other peers. The host then pushes all four team arrays
 * to the other peers and has every peer, itself included, redraw its player lists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class NetworkMatchMaker : MonoBehaviour
{
    //The pool of names handed out to joining players
    public string[] potatoPunNames;
    public int[] team1;
    public string[] team1Names;

    public int[] team2;
    public string[] team2Names;

    public int[] team3;
    public string[] team3Names;

    public int[] team4;
    public string[] team4Names;

    /// <summary>
    /// Marks which indices of potatoPunNames have been handed out. Its length of 16, not the name
    /// array's, caps how many players the host assigns.
    /// </summary>
    private bool[] nameUsedList = new bool[16];

    /// <summary>
    /// Set only in OnCreatedRoom, so only the room creator's peer passes the host check in
    /// OnPhotonPlayerConnected.
    /// </summary>
    public int hostPlayer;

    /// <summary>
    /// Counts assigned players; modulo 4 picks the team. Example: the sixth player has position 5,
    /// and 5 % 4 == 1 picks team2.
    /// </summary>
    private int currentPlayerPos = 0;
    /// <summary>
    /// Slot index within every team, advanced after each fourth player, so the sixth player lands
    /// in team2 slot 1.
    /// </summary>
    private int currentPlayerRound = 0;

    public PhotonView myPV;

    public PlayerList[] playerList;
    
    //This is the max player value, only change this 
    public int maxPlayerCount = 17;

    //Used to Designate the Singular Instance of this Class
    public static NetworkMatchMaker Instance = null;

    void Awake()
    {
        PhotonNetwork.automaticallySyncScene = true;
        //Checking if the instance is null
        if (Instance == null)
        {
            //Non-null instances are set as this

            Instance = this;
        }
        //If this instance is non null and not the current instance, destroy self as this scene becomes the new Instance
        else if (Instance != this)
        {
            // Returning skips DontDestroyOnLoad and Init, so the duplicate neither persists nor
            // opens a second connection.
            Destroy(gameObject);
            return;
        }
        //This Game Mode Will need to persist between scene transitions
        DontDestroyOnLoad(gameObject);
        Init();
    }

    void Init()
    {
        PhotonNetwork.ConnectUsingSettings("0.1");
        myPV = this.GetComponent<PhotonView>();
    }

    void OnGUI()
    {
        GUILayout.Label(PhotonNetwork.connectionStateDetailed.ToString());
    }

    public void LoadNewScenePressed()
    {
        PhotonNetwork.LoadLevel(1);

    }

    [PunRPC]
    public void LoadToGameScene()
    {
        SceneManager.LoadScene(1);
        // Stops dispatching incoming Photon messages while the scene loads.
        PhotonNetwork.isMessageQueueRunning = false;
    }

    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        // Assigns only on the host and only while currentPlayerPos is below 16, which keeps at
        // least one unused name for RollName.
        if (hostPlayer == PhotonNetwork.player.ID && currentPlayerPos < nameUsedList.Length)
        {
            AddPlayerToTeam(player.ID);

            UpdatePlayerLists();
        }
    }

    [PunRPC]
    public void BroadcastNewPlayersTeam(int playerID, int playerTeam, string playerName)
    {
        // The RPC reaches every other peer, but only the named player applies the team and name
        // locally.
        if (playerID == PhotonNetwork.player.ID)
        {
            ClientManager.instance.myTeam = playerTeam;
            ClientManager.instance.myName = playerName;
            ClientManager.instance.UpdateLocalLabel();
        }
    }

    string RollName()
    {
        bool nameFound = false;
        string newName = string.Empty;

        // Retries random indices until it hits an unused one. This ends only because the caller
        // guarantees a free entry remains.
        while(!nameFound)
        {
            int rando = Random.Range(0, nameUsedList.Length);
            if(!nameUsedList[rando])
            {
                newName = potatoPunNames[rando];
                nameUsedList[rando] = true;
                nameFound = true;
            }
        }

        return newName;
    }

    void AddPlayerToTeam(int playerID)
    {
        string playerName = RollName();

        // Runs only for connecting players, so the host itself holds no team slot.
        if (currentPlayerPos % 4 == 0)
        {
            team1[currentPlayerRound] = playerID;
            currentPlayerPos++;
            team1Names[currentPlayerRound] = playerName;
            Debug.Log("playerID: " + playerID);
            Debug.Log("newName: " + playerName);
            myPV.RPC("BroadcastNewPlayersTeam", PhotonTargets.Others, playerID, 1, playerName);
        }
        else if (currentPlayerPos % 4 == 1)
        {
            team2[currentPlayerRound] = playerID;
            currentPlayerPos++;
            team2Names[currentPlayerRound] = playerName;
            myPV.RPC("BroadcastNewPlayersTeam", PhotonTargets.Others, playerID, 2, playerName);
        }
        else if (currentPlayerPos % 4 == 2)
        {
            team3[currentPlayerRound] = playerID;
            currentPlayerPos++;
            team3Names[currentPlayerRound] = playerName;
            myPV.RPC("BroadcastNewPlayersTeam", PhotonTargets.Others, playerID, 3, playerName);
        }
        else
        {
            team4[currentPlayerRound] = playerID;
            currentPlayerPos++;
            team4Names[currentPlayerRound] = playerName;
            myPV.RPC("BroadcastNewPlayersTeam", PhotonTargets.Others, playerID, 4, playerName);
            currentPlayerRound++;

        }
    }

    [PunRPC]
    public void UpdateStartUI()
    {
        // Each loop is bounded by the ID array's length but reads the names array, so both arrays
        // must be the same length.
        for (int i = 0; i < team1.Length; i++)
        {
            playerList[0].updatePlayer(i, team1Names[i]);
        }

        for (int i = 0; i < team2.Length; i++)
        {
            playerList[1].updatePlayer(i, team2Names[i]);
        }

        for (int i = 0; i < team3.Length; i++)
        {
            playerList[2].updatePlayer(i, team3Names[i]);
        }

        for (int i = 0; i < team4.Length; i++)
        {
            playerList[3].updatePlayer(i, team4Names[i]);
        }
    }

    public void UpdatePlayerLists()
    {
        // Sent to Others because the host already holds these arrays. UpdateStartUI goes to All so
        // the host redraws as well.
        myPV.RPC("SendUpdateTeam1", PhotonTargets.Others, team1, team1Names);
        myPV.RPC("SendUpdateTeam2", PhotonTargets.Others, team2, team2Names);
        myPV.RPC("SendUpdateTeam3", PhotonTargets.Others, team3, team3Names);
        myPV.RPC("SendUpdateTeam4", PhotonTargets.Others, team4, team4Names);
        myPV.RPC("UpdateStartUI", PhotonTargets.All);
    }
    [PunRPC]
    public void SendUpdateTeam1(int[] _playerID, string [] _playerNames)
    {
        team1 = _playerID;
        team1Names = _playerNames;
    }
    [PunRPC]
    public void SendUpdateTeam2(int[] _playerID, string[] _playerNames)
    {
        team2 = _playerID;
        team2Names = _playerNames;
    }
    [PunRPC]
    public void SendUpdateTeam3(int[] _playerID, string[] _playerNames)
    {
        team3 = _playerID;
        team3Names = _playerNames;
    }
    [PunRPC]
    public void SendUpdateTeam4(int[] _playerID, string[] _playerNames)
    {
        team4 = _playerID;
        team4Names = _playerNames;
    }

    public void CreateRoom()
    {
        SoundManager.Instance.uiForward.Play();
        // maxPlayerCount is cast to byte, the type of RoomOptions.maxPlayers.
        RoomOptions roomOptions = new RoomOptions() { isVisible = true, maxPlayers = (byte)maxPlayerCount };

        // When the room already exists this call just joins it, and OnCreatedRoom does not fire
        // for that peer.
        PhotonNetwork.JoinOrCreateRoom("Baked Potatoes", roomOptions, TypedLobby.Default);
    }

    public void JoinClicked()
    { 
        SoundManager.Instance.uiForward.Play();
        PhotonNetwork.JoinRoom("Baked Potatoes");
    }

    public void OnJoinedLobby()
    {


    }

    void OnCreatedRoom()
    {
        //The player who created the room is the host
        hostPlayer = PhotonNetwork.player.ID;

        Debug.Log("Room Created");
    }
}
