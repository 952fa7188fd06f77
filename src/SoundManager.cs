using UnityEngine;

public class SoundManager : MonoBehaviour
{
    //Played when a button moves the menu forward
    public AudioSource uiForward;

    public static SoundManager Instance = null;

    void Awake()
    {
        Instance = this;
    }
}
