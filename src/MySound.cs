/*
 * Plays sound effects at the shared volume times each sound's own factor, and keeps every live
 * instance in a list so all can be paused or resumed together.
 */
using System.Collections.Generic;
using UnityEngine;

public class MySound : MonoBehaviour
{
    /// <summary>
    /// Read once at class initialization; a new value takes effect at each sound's next play.
    /// </summary>
    public static float volume = MyGameManager.soundVolume;
    /// <summary>
    /// Filled in Awake and emptied in OnDestroy, so it holds only live sounds.
    /// </summary>
    static List<MySound> sounds = new List<MySound>();

    public float localVolume = 1f;
    public new AudioSource audio;
    public AudioClip[] clips;

    public AudioClip clip
    {
        get { return audio.clip; }
    }

    public bool isPlaying
    {
        get { return audio.isPlaying; }
    }

    void Awake()
    {
        sounds.Add(this);
    }

    void OnDestroy()
    {
        sounds.Remove(this);
    }

    public void play(float delay = 0)
    {
        // Volume is applied at every play, so a changed shared volume reaches later plays.
        audio.volume = volume * localVolume;
        audio.PlayDelayed(delay);
    }

    public void playRandom()
    {
        // The int Random.Range excludes its maximum, so any clip index can come up; clips must not
        // be empty.
        audio.clip = clips[Random.Range(0, clips.Length)];
        play();
    }

    public void stop()
    {
        audio.Stop();
    }

    public static void pauseAll(MySound except)
    {
        // A null except pauses every sound.
        foreach (MySound s in sounds)
            if (s != except)
                s.audio.Pause();
    }

    public static void resumeAll()
    {
        foreach (MySound s in sounds)
            s.audio.UnPause();
    }
}
