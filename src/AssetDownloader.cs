/*
 * Loads a named level from the sceneAssetBundle bundle as a coroutine, waits until the bundle
 * manager's operation finishes, and logs the real time it took. Instance is set in Awake so other
 * code can start it.
 */
using System.Collections;
using UnityEngine;
using AssetBundles;

/// <summary>
/// Loads the game's levels from their asset bundle, as LoadScope does.
/// </summary>
public class AssetDownloader : MonoBehaviour
{
    public static AssetDownloader Instance;

    public string sceneAssetBundle = "levels";

    void Awake()
    {
        Instance = this;
    }

    public IEnumerator InitializeLevelAsync(string levelName, bool isAdditive)
    {
        float startTime = Time.realtimeSinceStartup;

        AssetBundleLoadOperation request = AssetBundleManager.LoadLevelAsync(sceneAssetBundle, levelName, isAdditive);

        // With no operation the coroutine ends at once and logs nothing.
        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        float elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.Log("Finished loading scene " + levelName + " in " + elapsedTime + " seconds");
    }
}
