// Stand-in for UnityEngine.SceneManagement: loads the scenes that the host registered with EngineHost.RegisterScene.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineLoop.RequestScene(sceneName, null);
        }

        /// <summary>
        /// The mode argument is ignored; Unity also offers additive loading.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation operation = new AsyncOperation();
            EngineLoop.RequestScene(sceneName, operation);
            return operation;
        }
    }
}
