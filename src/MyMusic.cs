/*
 * Sets a music source's volume from the saved setting times its own factor.
 */
using UnityEngine;

public class MyMusic : MonoBehaviour
{
    /// <summary>
    /// Read once, when the class is first initialized.
    /// </summary>
    public static float volume = MyGameManager.musicVolume;

    public float localVolume;
    public new AudioSource audio;

    void Start()
    {
        audio.volume = volume * localVolume;
    }
}
