/*
 * A lazily created app singleton. Its constructor resets time scale, records the screen center,
 * creates the game manager and purchasing, starts ads, and applies the saved language and volumes.
 * Init and OnApplicationQuit open and close the analytics session, and LoadScene sends every scene
 * change through one fixed scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MApplication {
    static MApplication _instance;

    public string newSceneName = "Menu";

    public MyIAP iap;
    public MyGameManager gameManager;

    public Vector3 ScreenCenter;

    MApplication() {
        Screen.sleepTimeout = 50;
        Time.timeScale = 1;


        // Integer division happens before assignment, so a 1081-pixel width gives x = 540; the
        // value isn't refreshed if the screen size changes.
        ScreenCenter.y = Screen.height / 2;
        ScreenCenter.x = Screen.width / 2;

        gameManager = new MyGameManager();

        iap = new MyIAP();
        iap.Init();
        MyAppodeal.instance.Init();

        Localization.instance.SetLanguage(MyGameManager.language, false);

        MySound.volume = MyGameManager.soundVolume;
        MyMusic.volume = MyGameManager.musicVolume;
    }

    public static MApplication instance {
        get {
            if (_instance == null) {
                _instance = new MApplication();
            }

            return _instance;
        }
    }


    public  bool pause {
        set {
            Time.timeScale = (value) ? 0  : 1;

            if (value) {
                MySound.pauseAll(null);
            } else {
                MySound.resumeAll();
            }
        }
        get {
            // Any code that sets Time.timeScale to 0 also makes this read true.
            return Time.timeScale == 0;
        }
    }

    public void Init() {
        Analytics.StartSession();
    }

    public void OnApplicationQuit() {
        Analytics.EndSession();
    }

    public void LoadScene(string sceneName) {
        newSceneName = sceneName;
        SceneManager.LoadScene("LanchScreenInGame");
    }
}
