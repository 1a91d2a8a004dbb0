using UnityEngine;

/// <summary>
/// Draws the eye to the ammo pack button while the player is out of ammo and has packs left.
/// </summary>
public class AmmoPackBtnHighlight : MonoBehaviour
{
    public static AmmoPackBtnHighlight Instance;

    public GameObject highlight;

    void Awake()
    {
        Instance = this;
    }

    public void PlayAnimation()
    {
        highlight.SetActive(true);
    }

    public void StopAnimation()
    {
        highlight.SetActive(false);
    }
}
