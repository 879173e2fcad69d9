/*
 * Loading screen that first waits for LoadImageFromVK to finish, shows one of its photos as the
 * background when it can, and then loads levelToLoad asynchronously with a progress bar. All three
 * outcomes (INIT with a texture, INIT with null, ERROR) lead to the same scene load, so a failed
 * image only means the background gets no photo. The object destroys itself once the load is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;

public class SceneLoaderVK : MonoBehaviour
{
    public LoadImageFromVK loader;
    public Text textLoading;
    public Image slider;
    public Image backImage;
    public string levelToLoad = "Game";

    void Start()
    {
        MApplication.instance.Init();
        textLoading.text = Localization.GetText("#Loading");
        StartCoroutine(LoadImage());       
    }

    void SetTexture(Texture2D tex)
    {
        backImage.gameObject.SetActive(true);
        if (tex == null)
        {
            StartCoroutine(LoadLevelWithProgress());
            return;
        }
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        backImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        var fitter = backImage.GetComponent<AspectRatioFitter>();
        if (fitter != null)
        {
            // The aspect ratio is width divided by height, so 1280 by 720 gives about 1.78 and the
            // fitter keeps the photo's proportions.
            fitter.aspectRatio = (float)tex.width / (float)tex.height;
        }
        StartCoroutine(LoadLevelWithProgress());
    }

    IEnumerator LoadImage()
    {
        while (true)
        {
            if (loader.status == LoadImageFromVK.LoadImageFromVKStatus.INIT)
            {
                loader.GetTexture(SetTexture);
                break;
            }
            if (loader.status == LoadImageFromVK.LoadImageFromVKStatus.ERROR)
            {
                backImage.gameObject.SetActive(true);
                StartCoroutine(LoadLevelWithProgress());
                break;
            }
            // Status is checked again after each fixed update until the VK loader leaves NOT_INIT.
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator LoadLevelWithProgress()
    {
        slider.gameObject.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync(levelToLoad);
        while (!async.isDone)
        {
            slider.fillAmount = async.progress;
            yield return new WaitForFixedUpdate();
        }
        Destroy(gameObject);
    }
}
