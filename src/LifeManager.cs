using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives (energy): each play costs one, and they are kept in PlayerPrefs with the rest of the progress.
/// </summary>
public class LifeManager : MonoBehaviour
{
    public static LifeManager Instance;

    public int startLives = 5;
    public Text text_Lives;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateText();
    }

    /// <summary>
    /// Read from PlayerPrefs, so clearing the saved data gives a new player's lives again.
    /// </summary>
    public int Lives
    {
        get { return PlayerPrefs.GetInt("Lives", startLives); }
        set
        {
            PlayerPrefs.SetInt("Lives", value);
            UpdateText();
        }
    }

    /// <summary>
    /// Takes a life for a play; false when none is left.
    /// </summary>
    public bool DecreaseLife()
    {
        if (Lives <= 0)
        {
            return false;
        }
        Lives--;
        return true;
    }

    public void RefillComplete(int n)
    {
        Lives += n;
    }

    public void UpdateText()
    {
        if (text_Lives != null)
        {
            text_Lives.text = string.Empty + Lives;
        }
    }
}
