/*
 * Shows a share window with the player's day count and sends share intents through the Android
 * social gate. Show runs either directly or from the share event after Init subscribes. It pauses
 * the application, stores the day count and activates the panel. Buttonshare builds the post from
 * localized text, the stored count, the game name and the URL, attaching the texture when one is
 * set, then unpauses and hides the panel. The screenshot path runs the save manager's coroutine
 * and shares the texture it passes back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelShare : MonoBehaviour
{
    public SaveManager saveManager;
    //Main
    public Text Main;
    ushort DaysCount;
    public Texture2D shareTexture;
    public string GameName;
    public string GameUrl;

    public void Init()
    {
        Events.instance.AddListener<EventShowShare>(ShowShareListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventShowShare>(ShowShareListener);
    }

    private void ShowShareListener(EventShowShare res)
    {
        Show();
    }

    public void Show()
    {
        MApplication.instance.pause = true;
        // Kept in a field so Buttonshare formats the same count the window showed.
        DaysCount = (ushort)MyPlayer.instance.daysCount;
        Main.text = String.Format(Localization.GetText("#ShareMainText"), DaysCount);
        gameObject.SetActive(true);
    }

    public void Buttonshare()
    {
        MyAppodeal.SetShow(true);

        string subject = Localization.GetText("#Share");
        string text = String.Format(Localization.GetText("#SharePostText"), DaysCount, GameName); text += "\n" + GameUrl;
        if (shareTexture == null)
        {
            AndroidSocialGate.StartShareIntent(subject, text);
        }
        else
        {
            AndroidSocialGate.StartShareIntent(subject, text, shareTexture);
        }
        CloseWindow();
    }

    public void CloseWindow()
    {
        MApplication.instance.pause = false;
        gameObject.SetActive(false);
    }

    public void StartShareScreenShot()
    {
        // The coroutine runs on the save manager, which then calls ShareScreenShot with the
        // captured texture.
        saveManager.StartCoroutine(saveManager.TakeScreanShot(ShareScreenShot));
    }

    public void ShareScreenShot(Texture2D tex)
    {
        string subject = Localization.GetText("#Share");
        string text = Localization.GetText("#ShareScreenShot"); text += "\n" + GameUrl;
        if (tex == null)
        {
            AndroidSocialGate.StartShareIntent(subject, text);
        }
        else
        {
            AndroidSocialGate.StartShareIntent(subject, text, tex);
        }
    }

    void OnShareIntentListener(bool result, string appName)
    {
         Debug.Log(result + " " + appName);
    }
}
