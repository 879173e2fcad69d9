/*
 * Fetches a per-bundle config of cross-promotion banners, keeps a single instance alive across
 * scenes, and hands out a random banner on request. Awake either destroys a duplicate or starts
 * ParseJSON, which reads the entry for MarketID into Banners and sets isInit once the download has
 * succeeded, even if the list ends up empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BannerManager : MonoBehaviour {
    public bool isInit = false;
    public MarketName MarketID;
    public string BundleID;
    public List<MyBanner> Banners = new List<MyBanner>();

    private void Awake()
    {
        if(DontDestroyOnLoad() == false)
        {
            return;
        }

        // The random query value makes each launch request a different URL, so a cached copy of
        // the file is less likely to be reused.
        var url = MarketSettings.Config + BundleID + ".txt?" + UnityEngine.Random.Range(0, Int32.MaxValue);

        StartCoroutine(ParseJSON(url));
    }
    
    IEnumerator ParseJSON(string jsonURL)
    {
        var w = new WWW(jsonURL);
        yield return w;
        if (w.error != null)
        {
            // Listeners are told about the failure, and isInit stays false.
            Events.instance.Raise(new EventsBannerError());
            Debug.LogError("BannerManager ParseConfig dont load" + w.error);
            yield return null;
        }
        else
        {

            if (w.text != null)
            {
                var jsonString = SimpleJSON.JSON.Parse(w.text);
                // The config is keyed by market name, and each value is an array of objects with
                // AppName and AppURl.
                int BannerCount = jsonString[MarketID.ToString()].Count;

                for (int i = 0; i < BannerCount; i++)
                {
                    MyBanner banner = new MyBanner();
                    var bannerinfo = jsonString[MarketID.ToString()][i];

                    string appName = bannerinfo["AppName"];
                    string appURl = bannerinfo["AppURl"];

                    banner.imageURL = MarketSettings.Banners + this.MarketID + "/" + appName + ".png";
                    banner.bannerURL = MarketSettings.GetMarketPrefix(this.MarketID) + appURl;
                    Banners.Add(banner);
                }
            }
            isInit = true;
        }
        w.Dispose();
    }

    public MyBanner GetBanner()
    {
        // Returns null until a download has produced at least one banner.
        if (Banners.Count == 0)
        {
            return null;
        }
        return Banners[UnityEngine.Random.Range(0, Banners.Count)];
    }

    private bool DontDestroyOnLoad()
    {
        BannerManager[] manager = FindObjectsOfType<BannerManager>();

        if (manager.Length > 1)
        {
            Destroy(this.gameObject);
            return false;
        }
        DontDestroyOnLoad(this);

        return true;
    }
}

[System.Serializable]
public class MyBanner
{
    public bool IsLoading = false;
    public string bannerURL;
    public string imageURL;
    public Sprite appSprite;
}
