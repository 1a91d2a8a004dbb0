/*
 * Runs a three-step load as chained coroutines: set the bundle source and load its manifest,
 * download the scope bundle while showing percent progress, then load the ScoreTest scene
 * additively from it. Start yields on each step in turn, so each begins only after the previous
 * one finishes. Status and timing text is appended to textDetail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetBundles;
using UnityEngine.UI;

public class LoadScope : MonoBehaviour
{
    public Text textDetail;
    public Text text_prograss;
    private string sceneAssetBundle = "scope";
    private string sceneName = "ScoreTest";
    IEnumerator Start()
    {

        yield return StartCoroutine(Initialize());
        yield return StartCoroutine(DownloadAssetBundle());

        yield return StartCoroutine(InitializeLevelAsync(sceneName, true));
    }

    IEnumerator Initialize()
    {
        DontDestroyOnLoad(this.gameObject);
        // Don't destroy this gameObject as we depend on it to run the loading script.
        AssetBundleManager.SetSourceAssetBundleURL("https://bundles.example/TestAssetBundle/");

        // Initialize AssetBundleManifest which loads the AssetBundleManifest object.
        var request = AssetBundleManager.Initialize();
        
        // A null request skips the wait, but the done message is still appended.
        if (request != null)
            yield return StartCoroutine(request);

        textDetail.text += "\nInitializ Done";
    }
    IEnumerator DownloadAssetBundle()
    {

        var www = AssetBundleManager.LoadAssetBundleManually(sceneAssetBundle, false);
        // With no download returned, this step ends and scene loading still runs next.
        if (www == null)
        {
            yield break;
        }
        while (!www.isDone)
        {

            Debug.Log("progress" + www.progress);
            // progress runs from 0 to 1; for example 0.45678 becomes 45.678, shown as 45.68%.
            float prograssValue = www.progress * 100;
            prograssValue = (float)System.Math.Round(prograssValue, 2);
            text_prograss.text = "" + prograssValue + "%";
            yield return null;
        }
        www.Dispose();
        Debug.Log("Asset Bundle loading Complete..");
    }
    IEnumerator InitializeLevelAsync(string levelName, bool isAdditive)
    {
        float startTime = Time.realtimeSinceStartup;

        AssetBundleLoadOperation request = AssetBundleManager.LoadLevelAsync(sceneAssetBundle, levelName, isAdditive);

        // With no load operation, no timing is logged or shown.
        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        float elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.Log("Finished loading scene " + levelName + " in " + elapsedTime + " seconds");

        textDetail.text += "Finished loading scene " + levelName + " in " + elapsedTime + " seconds";
    }
}
