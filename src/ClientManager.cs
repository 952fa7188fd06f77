/*
 * Holds the local player's name and team, shows them as "Name of team N", and is reached through
 * the instance each Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClientManager : MonoBehaviour
{
    public int myTeam;
    public string myName;

    //Shows this player's name and team
    public Text localLabel;

    public static ClientManager instance = null;

    void Awake()
    {
        instance = this;
    }

    public void UpdateLocalLabel()
    {
        localLabel.text = myName + " of team " + myTeam;
    }
}
