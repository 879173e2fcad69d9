/*
 * Start uses Invoke to load the scene named in LoadScene once, after delay seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public int delay = 3;
    public string LoadScene = string.Empty;

    void Start()
    {
        Invoke("Load", delay);
    }

    void Load()
    {
        SceneManager.LoadScene(LoadScene);
       
    }
}
