using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ads: an interstitial after a game, and rewarded videos for lives and coins.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    public string gameId = "";
    public string videoPlacement = "video";
    public string rewardedPlacement = "rewardedVideo";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Advertisement.Initialize(gameId);
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady(videoPlacement))
        {
            Advertisement.Show(videoPlacement);
        }
    }

    public void ShowAd_ObjectiveMode()
    {
        ShowAd();
    }

    public void ShowAd_EnergyCoins()
    {
        ShowRewarded(GUIManager.instance.AdCompleteSuccess_Energy);
    }

    public void ShowAd_GetCoins()
    {
        ShowRewarded(GUIManager.instance.AdCoinComplete);
    }

    /// <summary>
    /// The reward is given only for an ad that was watched to the end.
    /// </summary>
    void ShowRewarded(System.Action reward)
    {
        if (!Advertisement.IsReady(rewardedPlacement))
        {
            Debug.Log("Rewarded ad not ready");
            return;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                reward();
            }
            else
            {
                Debug.Log("Ad not finished: " + result);
            }
        };
        Advertisement.Show(rewardedPlacement, options);
    }
}
