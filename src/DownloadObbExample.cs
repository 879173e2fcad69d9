/*
 * Checks every frame whether the Android expansion (OBB) file is present, starts its download
 * once, and loads SceneLoader two seconds after the file is found. When not running on Android, it
 * loads SceneLoader at once. isFetchOBB and isLoadScene act as one-shot latches, so the fetch and
 * the scene load are not started again on later frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DownloadObbExample : MonoBehaviour
{
    public bool isFetchOBB;
    public bool isLoadScene;

    void Update()
    {
        if (!GooglePlayDownloader.RunningOnAndroid() && !isLoadScene)
        {
            isLoadScene = true;
            Debug.Log("Use GooglePlayDownloader only on Android device!");
            SceneManager.LoadScene("SceneLoader");
            return;
        }

        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {
            Debug.LogError("External storage is not available!");
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (mainPath == null && !isFetchOBB)
            {
                isFetchOBB = true;
                GooglePlayDownloader.FetchOBB();
            }
            if (mainPath != null && !isLoadScene)
            {
                isLoadScene = true;
                Invoke("LoadScene", 2f);
            }
        }
    }

    void LoadScene()
    {
        SceneManager.LoadScene("SceneLoader");
    }
}
