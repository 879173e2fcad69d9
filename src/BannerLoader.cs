/*
 * Shows a downloaded banner in a panel and then moves on to another scene. Show starts the Showing
 * coroutine, which waits for the BannerManager to be ready, takes a banner from it, downloads the
 * banner's image if needed, and displays it. Any failure, or a banner error event, goes to
 * CloseBanner, which hides the panel and loads nextScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BannerLoader : MonoBehaviour {

	private BannerManager _bannerManager;

	public GameObject panelBanner;
    public Image imageBanner;

    MyBanner thisBanner;

	public bool ShowBanner;
	public bool isShow;

	public string nextScene = "Menu";

    #region properties

    /// <summary>
    /// Looks up the scene's BannerManager on first use and caches it; while none is found, every
    /// access searches again.
    /// </summary>
    private BannerManager bannerManager {
		get {
			if (_bannerManager == null)
				_bannerManager = GameObject.FindObjectOfType<BannerManager>();
			return _bannerManager;
		}
		set { _bannerManager = value; }
	}
    #endregion

    void ParseErrorAction(EventsBannerError res) {
		Debug.LogError("BannerLoader Error");
		CloseBanner ();
	}

	public virtual void Start() { }

	void OnEnable() {
        Events.instance.AddListener<EventsBannerError> (ParseErrorAction);
    }

    void OnDestroy() {
        Events.instance.RemoveListener<EventsBannerError>(ParseErrorAction);
    }

    public void Show() {
		if (ShowBanner)
			StartCoroutine (Showing ());
		else
			CloseBanner ();
	}

	public void CloseBanner() {
		panelBanner.SetActive (false);
		// The object must be active before StartCoroutine, because Unity does not start coroutines
		// on inactive objects.
		gameObject.SetActive (true);

		StartCoroutine (SkipBanner ());
	}

    IEnumerator Showing() {
		isShow = false;

		panelBanner.SetActive (false);
		gameObject.SetActive (true);

		if (bannerManager == null) {
			CloseBanner ();
			yield break;
		}

		// Checks once per frame until the manager reports that it is ready.
		while (!bannerManager.isInit)
			yield return null;
		
		thisBanner = bannerManager.GetBanner ();
        if (thisBanner == null) {
            CloseBanner();
            yield break;
        }

        if (!thisBanner.IsLoading) {
            yield return LoadImage(thisBanner);
        }
        // IsLoading is set true only after LoadImage builds the sprite, so a false value here
        // means the image could not be obtained.
        if (!thisBanner.IsLoading) {
            CloseBanner();
            yield break;
        }
        isShow = true;

        panelBanner.SetActive (true);

		if (imageBanner) {
			imageBanner.sprite = thisBanner.appSprite;
            imageBanner.color = new Color(1, 1, 1, 1);
		}
	}

	public void ClickBanner() {
        if (thisBanner != null) {
            Application.OpenURL(thisBanner.bannerURL);
        }
	}

	IEnumerator LoadImage(MyBanner banner) {
        WWW imageURLWWW = new WWW(banner.imageURL);
        yield return imageURLWWW;

        if (imageURLWWW.error != null)
            Debug.LogError("BannerManager Load Image Error" + imageURLWWW.error);
        else if (imageURLWWW.texture != null) {
            banner.appSprite = Sprite.Create(imageURLWWW.texture, new Rect(0, 0, 1280, 720), Vector2.zero);
            banner.IsLoading = true;
        }
        imageURLWWW.Dispose();
        yield return null;
	}

	public IEnumerator SkipBanner() {
		// An empty nextScene leaves the current scene loaded.
		if (nextScene != string.Empty) {
			SceneManager.LoadSceneAsync (nextScene);
			yield return null;
		}
	}
}
