/*
 * A rate-us dialog that EventShowRateUs opens, once Init subscribes, unless the "RateUsDone" pref
 * is set; the game is paused while it shows. Any rating sets that pref, so the event no longer
 * opens the dialog, but Show still opens it when called directly.
 */
using UnityEngine;

public class PanelRateUs : MonoBehaviour
{
    public MarketName MarketID = MarketName.google;
    public string AppId;

    public void Init()
    {
        Events.instance.AddListener<EventShowRateUs>(ShowRateUsListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventShowRateUs>(ShowRateUsListener);
    }

    void ShowRateUsListener(EventShowRateUs arg)
    {
        if (PlayerPrefs.GetInt("RateUsDone") == 0)
            Show();
    }

    public void Show()
    {
        MApplication.instance.pause = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        MApplication.instance.pause = false;
        gameObject.SetActive(false);
    }

    // Bound to the star buttons: four or five stars lead on to the game's store page.
    public void Rate(int star)
    {
        Analytics.RateUs(star);
        PlayerPrefs.SetInt("RateUsDone", 1);
        // The pref is saved at once, so the flag holds even if the app closes right after the
        // store page opens.
        PlayerPrefs.Save();
        if (star >= 4)
            Application.OpenURL(MarketSettings.GetMarketPrefix(MarketID) + AppId);
        Hide();
    }
}
