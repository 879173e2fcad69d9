using UnityEngine;

public static class MyOpenURL
{
    const string UrlVKontakte = "https://vk.com/example";
    const string UrlFacebook = "https://www.facebook.com/example";

    public static void OpenUrlVKontakte()
    {
        Application.OpenURL(UrlVKontakte);
    }

    public static void OpenUrlFacebook()
    {
        Application.OpenURL(UrlFacebook);
    }

    public static void OnApplicationFocus(bool focus)
    {
    }
}
