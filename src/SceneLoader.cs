/*
 * Loading screen: initializes MApplication, shows the localized loading text and loads the Game
 * scene asynchronously. Slider is filled from the load progress every 0.05 seconds until the load
 * is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
    private const float TIME_CHANGE = 10f;
    private const float TIME_HIDE = 0.9f;
    private const float step = 0.05f;

    private float timer = TIME_HIDE;
    private float timerChange = TIME_CHANGE;

    public Text textLoading;
    public Image Slider;
    private RectTransform BackTr;

    private int dir = -1;

    private Vector2 currentMovement, startMovement;
    private Vector2 imageMovement = new Vector2(300f, 150f);

    void Start()
    {
        MApplication.instance.Init();
        textLoading.text = Localization.GetText("#Loading");

        StartCoroutine(LoadLevelWithProgress("Game"));
    }

    IEnumerator LoadLevelWithProgress(string levelToLoad)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(levelToLoad, LoadSceneMode.Single);
        while (!async.isDone)
        {
            // AsyncOperation.progress runs from 0 to 1, the same range as Image.fillAmount.
            Slider.fillAmount = async.progress;
            yield return new WaitForSeconds(step);
        }
    }
}
