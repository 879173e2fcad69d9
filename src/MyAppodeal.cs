/*
 * Drives Appodeal banners, interstitials and rewarded videos. Init must run first: it starts the
 * SDK, registers this object for rewarded callbacks, shows the bottom banner unless ads are turned
 * off and hides it once a balance update turns them off. The isShow flag, set by rewarded videos,
 * SetShow and interstitials themselves, decides in OnApplicationFocus whether the return to the
 * app shows an interstitial.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

// isShow: the game itself took the player out of the app (an ad or a share), so the return to
// the app shows no interstitial.
public class MyAppodeal : IRewardedVideoAdListener
{
    /// <summary>
    /// Single instance, the one registered for rewarded-video callbacks.
    /// </summary>
    public static readonly MyAppodeal instance = new MyAppodeal();

    private static bool isShow;
    /// <summary>
    /// Placement of the last requested rewarded video, reported when a video finishes.
    /// </summary>
    private static string placement;

    private static bool noAds
    {
        // A new Balance is built on each read.
        get { return new Balance().noAds; }
    }

    public void Init()
    {
        Appodeal.initialize(BuildSettings.AppodealAppKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
        Appodeal.setRewardedVideoCallbacks(this);
        if (!noAds)
        {
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        }
        // The handler only hides the banner; nothing here shows it again.
        Events.instance.AddListener<EventUpdateBalance>(e =>
        {
            if (noAds)
            {
                Appodeal.hide(Appodeal.BANNER);
            }
        });
    }

    public static bool showRewardedVideo(int reward, string placement)
    {
        MyAppodeal.placement = placement;
        bool shown = Appodeal.show(Appodeal.REWARDED_VIDEO, placement);
        // OR-ed in, so a failed show leaves an earlier flag set.
        isShow |= shown;
        return shown;
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        Analytics.AdsEvent("RewardedVideo", placement);
    }

    public static void SetShow(bool show)
    {
        isShow = show;
    }

    public static void OnApplicationFocus(bool focus)
    {
        // Only a regain of focus counts.
        if (!focus)
        {
            return;
        }
        if (isShow)
        {
            // One return is consumed: the flag clears and no interstitial shows.
            isShow = false;
        }
        else if (!noAds)
        {
            // Records whether the interstitial showed, so coming back from the interstitial itself
            // does not trigger another.
            isShow = Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }
}
