using UnityEngine;
using UnityEngine.UI;

public class PlayerList : MonoBehaviour
{
    //One label a slot of the team
    public Text[] playerLabels;

    public void updatePlayer(int slot, string playerName)
    {
        playerLabels[slot].text = playerName;
    }
}
