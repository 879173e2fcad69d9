/*
 * Callbacks that a banner ad source calls when a banner loads, fails to load, is shown or is
 * clicked.
 */
namespace AppodealAds.Unity.Common
{
  public interface IBannerAdListener
  {
    void onBannerLoaded();

    void onBannerFailedToLoad();

    void onBannerShown();

    void onBannerClicked();
  }
}
