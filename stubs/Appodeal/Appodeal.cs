// Stand-in for the Appodeal SDK (AppodealAds.Unity.Api.Appodeal): every ad is loaded and shown at once, and a rewarded video finishes at once.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int REWARDED_VIDEO = 8;

        private static IRewardedVideoAdListener rewardedListener;

        public static void initialize(string appKey, int adTypes)
        {
            Debug.Log("Appodeal.initialize " + appKey + " " + adTypes);
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
        }

        public static bool show(int adTypes, string placement = "default")
        {
            Debug.Log("Appodeal.show " + adTypes + " " + placement);
            if (adTypes == REWARDED_VIDEO && rewardedListener != null)
            {
                // The reward is fixed here at 1 and "reward", whereas the real SDK reports the
                // amount and currency set for the placement.
                rewardedListener.onRewardedVideoFinished(1, "reward");
            }
            return true;
        }

        public static void hide(int adTypes)
        {
            Debug.Log("Appodeal.hide " + adTypes);
        }
    }
}
