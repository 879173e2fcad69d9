/*
 * Downloads a per-bundle list of other apps for the current market and turns each entry into an
 * OtherAppTemplate for the more-apps panel. Awake keeps only one instance across scenes.
 * ParseConfig then builds OtherApps in file order and sets isInit after a successful download,
 * which PanelOtherApps polls before drawing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtherAppManager : MonoBehaviour {
    public bool isInit = false;
    public string BundleID;
    public MarketName MarketID = MarketName.ios;
    public List<OtherAppTemplate> OtherApps = new List<OtherAppTemplate>();

    private void Awake()
    {
        if (DontDestroyOnLoad() == false)
        {
            return;
        }

        // Uses the same URL scheme as the banner config, with a random query value so repeated
        // launches do not reuse a cached response.
        var url = MarketSettings.OtherApp + BundleID + ".txt?" + UnityEngine.Random.Range(0, Int32.MaxValue);

        StartCoroutine(ParseConfig(url));
    }

    IEnumerator ParseConfig(string ConfigURL)
    {
        var w = new WWW(ConfigURL);
        yield return w;
        if (w.error != null)
        {
            // On failure isInit stays false and OtherApps stays empty.
            Debug.LogError("BannerManager ParseConfig dont load" + w.error);
        }
        else
        {

            if (w.text != null)
            {
                var jsonString = SimpleJSON.JSON.Parse(w.text);

                int BannerCount = jsonString[MarketID.ToString()].Count;

                for (int i = 0; i < BannerCount; i++)
                {
                    var bannerinfo = jsonString[MarketID.ToString()][i];
                    string appName = bannerinfo["AppName"];
                    string appDescription = bannerinfo["AppDescription"];
                    string appURl = bannerinfo["AppURl"];
                    string appIcon = bannerinfo["AppIcon"];
                    string appCost = bannerinfo["AppCost"];

                    // Names are numbered from one in file order, so a first entry named "Foo"
                    // becomes "1. Foo".
                    string number = (i + 1) + ". ";

                    appURl = MarketSettings.GetMarketPrefix(this.MarketID) + appURl;
                    // AppIcon holds only a base name, and the full address is the Icon root plus
                    // that name plus .png.
                    appIcon = MarketSettings.Icon + appIcon + ".png";

                    var app = new OtherAppTemplate(number + appName, appDescription, appURl, appIcon, appCost);
                    OtherApps.Add(app);
                }
            }
            isInit = true;
        }
        w.Dispose();
    }

    private bool DontDestroyOnLoad()
    {
        OtherAppManager[] manager = FindObjectsOfType<OtherAppManager>();

        // FindObjectsOfType counts this instance too, so more than one means another manager
        // already exists. This copy then destroys its GameObject and tells Awake not to download.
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
public class OtherAppTemplate
{
    public string appName;
    public string appDescription;
    public string appURl;
    public string appIcon;
    public string appCost;
    public Sprite sprite;

    public OtherAppTemplate(string appName, string appDescription, string appURl, string appIcon, string appCost)
    {
        this.appName = appName;
        this.appDescription = appDescription;
        this.appURl = appURl;
        this.appIcon = appIcon;
        this.appCost = appCost;
    }
}
