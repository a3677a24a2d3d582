/*
 * Loads a scene's bundle from the AssetBundles folder and starts an async load of the scene with
 * activation held back. If the bundle fails to load, it logs and returns null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityHelper.AssetBundles
{
    public static class AssetBundleManagerExtensions
    {
        public static AsyncOperation LoadSceneAsyncFromFile(string scenePath, string sceneName, bool isAdditive)
        {
            if (AssetBundle.LoadFromFile(Utility.CombinePath("AssetBundles", scenePath)) == null)
            {
                Debug.LogError("No scene bundle " + scenePath);
                return null;
            }
            var operation = SceneManager.LoadSceneAsync(sceneName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            // The caller must set allowSceneActivation to true for the load to finish and the
            // scene to activate.
            operation.allowSceneActivation = false;
            return operation;
        }
    }
}
