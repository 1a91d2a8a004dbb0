/*
 * Connects to Google Play Games at startup and exposes achievements, sharing and rating to the
 * rest of the game through StoreManager.Instance. Awake keeps a single instance and starts the
 * connection while no success has been recorded. The result callback sets the static IsInitialized
 * flag and loads achievements. The submit methods add to per-chapter running totals held in static
 * fields and increment the matching achievement, and the social calls pass text and an image to
 * the Android share intent.
 */
using UnityEngine;

using SA.Common.Pattern;

public class StoreManager : MonoBehaviour
{

    public static StoreManager Instance = null;

    /// <summary>
    /// Achievement identifiers passed to GooglePlayManager; SubmitAchievementN uses the Nth one.
    /// </summary>
    private string ACHIEVEMENT_1_ID = "ACHIEVEMENT_1_ID_PLACEHOLDER";
    private string ACHIEVEMENT_2_ID = "ACHIEVEMENT_2_ID_PLACEHOLDER";
    private string ACHIEVEMENT_3_ID = "ACHIEVEMENT_3_ID_PLACEHOLDER";

    private static long LB2BestScores;
    /// <summary>
    /// Static, so it outlasts this object; once it is true, later instances skip connecting.
    /// </summary>
    private static bool IsInitialized = false;

    private static float currentPercentChapter1 = 0;
    private static float currentPercentChapter2 = 0;
    private static float currentPercentChapter3 = 0;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        // Until a connection succeeds, every new instance subscribes again; a duplicate that is
        // destroyed neither subscribes nor connects.
        if (!IsInitialized)
        {
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            GooglePlayConnection.Instance.Connect();
        }
    }


    /// <summary>
    /// A failure leaves IsInitialized false, so the next instance to wake tries again.
    /// </summary>
    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("google ac Connected!");
            IsInitialized = true;
            GooglePlayManager.Instance.LoadAchievements();
        }
        else
        {
            IsInitialized = false;
            Debug.Log("Cnnection failed with code: " + result.code.ToString());
        }
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    #region Submit Secore

    public void ShowAchievements()
    {
        Debug.Log("show Achiements");

        GooglePlayManager.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// The service increment takes (int)value, which truncates toward zero: 2.7 adds 2 and 0.5 adds
    /// nothing, while the local total keeps the full 2.7. The other two submit methods work the
    /// same way.
    /// </summary>
    public void SubmitAchievement1(float value)
    {
        Debug.Log("submit Achiements 1");
        currentPercentChapter1 += value;

        GPAchievement ac1 = GooglePlayManager.Instance.GetAchievement(ACHIEVEMENT_1_ID);
        GooglePlayManager.Instance.IncrementAchievementById(ACHIEVEMENT_1_ID, (int)value);


    }

    public void SubmitAchievement2(float value)
    {
        Debug.Log("submit Achiements 2");
        currentPercentChapter2 += value;
        GPAchievement ac2 = GooglePlayManager.Instance.GetAchievement(ACHIEVEMENT_2_ID);
        GooglePlayManager.Instance.IncrementAchievementById(ACHIEVEMENT_2_ID, (int)value);

    }

    public void SubmitAchievement3(float value)
    {
        Debug.Log("submit Achiements 3");

        currentPercentChapter3 += value;

        GPAchievement ac3 = GooglePlayManager.Instance.GetAchievement(ACHIEVEMENT_3_ID);
        GooglePlayManager.Instance.IncrementAchievementById(ACHIEVEMENT_3_ID, (int)value);

    }



    /// <summary>
    /// Clears the local totals and asks the service to reset every achievement.
    /// </summary>
    public void ResetAchivement()
    {
        Debug.Log("Reset Achivement");
        currentPercentChapter1 = 0f;
        currentPercentChapter2 = 0f;
        currentPercentChapter3 = 0f;

        GooglePlayManager.Instance.ResetAllAchievements();
    }

    #endregion

    #region Social Handle

    /// <summary>
    /// Opens the Android share sheet with a fixed title, the given text and the image.
    /// </summary>
    public void Share(string txt, Texture2D shareTexture)
    {
        AndroidSocialGate.StartShareIntent("Sniper 3D Rust", txt, shareTexture, "");
    }

    public void ShareText(string txt)
    {
        AndroidSocialGate.StartShareIntent("Sniper 3D Rust", txt, "");
    }

    /// <summary>
    /// Opens the game's store page for rating through a market URI.
    /// </summary>
    public void Rate()
    {
        Application.OpenURL("market://details?id=com.torbetia.sniper3drust");
    }

    #endregion
}
