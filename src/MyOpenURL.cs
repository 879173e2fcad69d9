using UnityEngine;

public static class MyOpenURL
{
    const string UrlVKontakte = "https://vk.com/example";
    const string UrlFacebook = "https://www.facebook.com/example";
    static bool opened;

    public static void OpenUrlVKontakte()
    {
        opened = true;
        Application.OpenURL(UrlVKontakte);
    }

    public static void OpenUrlFacebook()
    {
        opened = true;
        Application.OpenURL(UrlFacebook);
    }

    // A followed link takes the player out of the app as a share does: the return shows no interstitial.
    public static void OnApplicationFocus(bool focus)
    {
        if (!focus && opened)
        {
            MyAppodeal.SetShow(true);
            opened = false;
        }
    }
}
