/*
 * Builds lobby scenes with Program.BuildLobbyScene, drives them by calling their buttons or
 * sending messages, and checks what is printed to the console. Each test gets a fresh class
 * instance, whose constructor clears the matchmaker's static Instance and captures console output
 * in its own writer. Other static state, such as the scene list and the local player ID, carries
 * over between tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchMakerTests
{
    private StringWriter output = new StringWriter();

    public MatchMakerTests()
    {
        NetworkMatchMaker.Instance = null;
        System.Console.SetOut(output);
    }

    [Fact]
    public void StartKeepsOneConnectedMatchMaker()
    {
        NetworkMatchMaker first = Program.BuildLobbyScene();
        NetworkMatchMaker second = Program.BuildLobbyScene();
        first.gameObject.SendMessage("OnGUI");
        second.gameObject.SendMessage("OnGUI");

        Assert.Same(first, NetworkMatchMaker.Instance);
        Assert.NotNull(first.myPV);
        // Only the first lobby's OnGUI prints; the second one adds nothing.
        Assert.Equal("Connected with game version 0.1\nJoinedLobby\n", output.ToString());
    }

    [Fact]
    public void HostDealsTeamsInTurnAndNamesOnce()
    {
        NetworkMatchMaker host = Program.BuildLobbyScene();
        host.CreateRoom();
        for (int id = 2; id <= 17; id++)
        {
            host.gameObject.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer() { ID = id });
            // Teams are dealt in turn: team = (id - 2) % 4 + 1, so ID 2 goes to team 1, ID 5 to
            // team 4 and ID 6 back to team 1.
            Assert.Contains("BroadcastNewPlayersTeam to Others: " + id + " " + ((id - 2) % 4 + 1), output.ToString());
        }
        // A seventeenth joiner; the $ in the pattern below shows it adds no output.
        host.gameObject.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer() { ID = 18 });

        Assert.Contains("Sound played\nCreated room Baked Potatoes, visible True, for up to 17", output.ToString());
        Assert.Matches("SendUpdateTeam4 to Others: \\[5,9,13,17] .*\nRPC UpdateStartUI to All:\n$", output.ToString());
        // Sixteen different label texts: every slot got its own name.
        Assert.Equal(16, host.playerList.SelectMany(list => list.playerLabels).Select(label => label.text).Distinct().Count());
    }

    [Fact]
    public void PlayerLearnsOnlyItsOwnTeamAndTheRosters()
    {
        NetworkMatchMaker player = Program.BuildLobbyScene();
        player.JoinClicked();
        GameObject lobby = player.gameObject;
        lobby.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer() { ID = 3 });
        // ID 2 is the local player from JoinRoom, so only its team and name reach the label; ID 3
        // is another player.
        lobby.SendMessage("BroadcastNewPlayersTeam", 2, 4, "Tater");
        lobby.SendMessage("BroadcastNewPlayersTeam", 3, 1, "Mash");
        lobby.SendMessage("SendUpdateTeam4", new int[] { 2 }, new string[] { "Tater" });
        lobby.SendMessage("UpdateStartUI");

        Assert.EndsWith("Sound played\nJoined room Baked Potatoes\n", output.ToString());
        Assert.Equal("Tater of team 4", ClientManager.instance.localLabel.text);
        Assert.Equal("Tater", player.playerList[3].playerLabels[0].text);
    }

    [Fact]
    public void GameSceneLoads()
    {
        NetworkMatchMaker matchMaker = Program.BuildLobbyScene();
        matchMaker.LoadNewScenePressed();
        matchMaker.LoadToGameScene();

        Assert.EndsWith("Loaded scene 1\nLoaded scene 1\n", output.ToString());
        Assert.False(PhotonNetwork.isMessageQueueRunning);
    }
}
