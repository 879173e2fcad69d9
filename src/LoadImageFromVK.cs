/*
 * On Start, requests a photo album listing from the VK API, collects each photo's src_xxbig URL
 * and sets status to INIT. It sets ERROR instead when the request fails or the reply has no
 * response node. Callers check status and then call GetTexture, which downloads one randomly
 * chosen URL. The texture is passed to the caller's callback, or null if the download fails or the
 * list is empty. Each WWW request is disposed after its callback returns.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class LoadImageFromVK : MonoBehaviour
{
    const string GROUP_ID = "102046556";
    const string ALBUM_ID = "238465100";
    private System.Collections.Generic.List<string> listURL = new System.Collections.Generic.List<string>();
    public enum LoadImageFromVKStatus
    {
        NOT_INIT,
        ERROR,
        INIT
    }

    public LoadImageFromVKStatus status;

    void Start()
    {
        status = LoadImageFromVKStatus.NOT_INIT;
        string url = string.Format("https://api.vk.com/method/photos.get?gid={0}&aid={1}", GROUP_ID, ALBUM_ID);
        StartCoroutine(LoadJSON(url, ParseJSON));
    }

    IEnumerator LoadJSON(string jsonURL, Action<string> callback)
    {
        WWW w = new WWW(jsonURL);
        yield return w;

        if (w.error == null && w.text != null)
        {
            callback(w.text);
        }
        else
        {
            // A failed request reaches the callback as an empty string, which ParseJSON treats as
            // an error.
            callback(string.Empty);
        }
        w.Dispose();
    }


    void ParseJSON(string json)
    {
        if (json == string.Empty)
        {
            status = LoadImageFromVKStatus.ERROR;
            return;
        }
        JSONNode rootNode = JSON.Parse(json);
        JSONNode response = rootNode["response"];
        if (response == null)
        {
            status = LoadImageFromVKStatus.ERROR;
            return;
        }

        for (int i = 0; i < response.Count; i++)
        {
            string src = response[i]["src_xxbig"];
            listURL.Add(src);
        }
        status = LoadImageFromVKStatus.INIT;
    }
    
    IEnumerator LoadImage(string imgURL, Action<Texture2D> callback)
    {
        WWW imageURLWWW = new WWW(imgURL);
        yield return imageURLWWW;
        if (imageURLWWW.error == null && imageURLWWW.texture != null)
        {
            callback(imageURLWWW.texture);   
        }
        else
        {
            callback(null);
        }
        imageURLWWW.Dispose();
    }

    public void GetTexture(Action<Texture2D> callback) 
    {
        if (listURL.Count <= 0)
        {
            callback(null);
            return;
        }
        // With int arguments, Random.Range excludes the maximum, so 5 URLs give an index from 0 to
        // 4.
        int r = UnityEngine.Random.Range(0, listURL.Count);
        StartCoroutine(LoadImage(listURL[r], callback));
    }
}
