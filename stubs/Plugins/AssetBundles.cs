// Stand-in for the AssetBundle manager (AssetBundles): there is no network, so bundles "download"
// over a few frames and levels load from the scene builders that the start registers.
// Written from the game's calls; not the manager's code.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current => null;
        public bool MoveNext() => !IsDone();
        public void Reset() { }
        public abstract bool IsDone();
    }

    /// <summary>Completes after a few frames; progress runs from 0 to 1.</summary>
    public class AssetBundleDownload : AssetBundleLoadOperation
    {
        readonly int startFrame = Time.frameCount;
        const int Frames = 5;
        public float progress => Mathf.Clamp01((Time.frameCount - startFrame) / (float)Frames);
        public bool isDone => progress >= 1f;
        public override bool IsDone() => isDone;
        public void Dispose() { }
    }

    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        internal AsyncOperation request;
        public override bool IsDone() => request.isDone;
    }

    public static class AssetBundleManager
    {
        public static string BaseDownloadingURL { get; private set; } = "";
        public static void SetSourceAssetBundleURL(string url) { BaseDownloadingURL = url; }
        public static AssetBundleLoadOperation Initialize() => new AssetBundleDownload();
        public static AssetBundleDownload LoadAssetBundleManually(string bundle, bool isLoadingManifest) => new AssetBundleDownload();
        /// <summary>Starts at once and completes by the next frame; OnLevelWasLoaded follows.</summary>
        public static AssetBundleLoadOperation LoadLevelAsync(string bundle, string level, bool isAdditive) =>
            new AssetBundleLoadLevelOperation { request = SceneManager.LoadSceneAsync(level, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single) };
    }
}
