// Stand-in for Android Native's AndroidSocialGate: the share dialog prints what it would share.
using UnityEngine;

public class AndroidSocialGate : MonoBehaviour
{
    public static void StartShareIntent(string caption, string message, string subject = "", string filters = "")
    {
        Debug.Log("AndroidSocialGate.StartShareIntent " + caption + ": " + message);
    }

    public static void StartShareIntent(string caption, string message, Texture2D texture, string subject = "", string filters = "")
    {
        Debug.Log("AndroidSocialGate.StartShareIntent " + caption + ": " + message + " with image " + texture.name);
    }
}
