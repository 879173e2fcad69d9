/*
 * Static game settings stored in PlayerPrefs, each getter supplying a default when the key was
 * never set. Int and float setters and the language setter save at once; bools and offerTime go
 * through PlayerPrefsX, since PlayerPrefs only stores ints, floats and strings. The constants
 * bound the camera settings, whose defaults of 300 and 5 lie inside them.
 */
using UnityEngine;

public class MyGameManager
{
    /// <summary>
    /// The setters here store any value; these bounds are not applied by them.
    /// </summary>
    public const int MinCameraDistance = 100;
    public const int MaxCameraDistance = 500;
    public const int MinCameraSesitivity = 1;
    public const int MaxCameraSesitivity = 10;

    public static string language
    {
        // With no saved choice, the language comes from LanguageHelper.
        get { return PlayerPrefs.GetString("Language", LanguageHelper.Get2LetterISOCodeFrobelnoFenLanguage()); }
        set
        {
            PlayerPrefs.SetString("Language", value);
            // Saved right away instead of waiting for Unity's write on quit.
            PlayerPrefs.Save();
        }
    }

    public static float soundVolume
    {
        get { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
        set { SetFloat("SoundVolume", value); }
    }

    public static float musicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 0.5f); }
        // Music defaults to half volume, sound to full.
        set { SetFloat("MusicVolume", value); }
    }

    public static int cameraSesitivity
    {
        get { return PlayerPrefs.GetInt("CameraSesitivity", 5); }
        set { SetInt("CameraSesitivity", value); }
    }

    public static int cameraDistance
    {
        get { return PlayerPrefs.GetInt("CameraDistance", 300); }
        set { SetInt("CameraDistance", value); }
    }

    public static int qualityLevel
    {
        // Defaults to the current quality level; the setter only stores a value and does not apply
        // it.
        get { return PlayerPrefs.GetInt("QualityLevel", QualitySettings.GetQualityLevel()); }
        set { SetInt("QualityLevel", value); }
    }

    public static bool fog
    {
        get { return PlayerPrefsX.GetBool("Fog", true); }
        set { PlayerPrefsX.SetBool("Fog", value); }
    }

    public static bool autoTarget
    {
        get { return PlayerPrefsX.GetBool("AutoTarget", true); }
        set { PlayerPrefsX.SetBool("AutoTarget", value); }
    }

    public static bool autoDistance
    {
        get { return PlayerPrefsX.GetBool("AutoDistance", true); }
        set { PlayerPrefsX.SetBool("AutoDistance", value); }
    }

    public static bool useIK
    {
        get { return PlayerPrefsX.GetBool("UseIK", true); }
        set { PlayerPrefsX.SetBool("UseIK", value); }
    }

    public static long offerTime
    {
        // 0 when never set.
        get { return PlayerPrefsX.GetLong("OfferTime", 0); }
        set { PlayerPrefsX.SetLong("OfferTime", value); }
    }

    /// <summary>
    /// Each write is followed by Save so it reaches disk at once.
    /// </summary>
    private static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    private static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }
}
