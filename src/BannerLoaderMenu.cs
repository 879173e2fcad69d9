/*
 * Shows the banner on start and closes it after ten seconds unless it has appeared.
 */
using UnityEngine;

public class BannerLoaderMenu : BannerLoader {
    public override void Start ()  {
        base.Start();
        Show();

        Invoke("InvokeCloseBanner", 10);
    }

	void InvokeCloseBanner() {
        if (!isShow)
            CloseBanner();
    }
}
