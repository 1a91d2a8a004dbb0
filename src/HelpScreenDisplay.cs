using UnityEngine;

/// <summary>
/// Sits on the help screen; isActive is true while it is shown, so the tip panel ignores taps meant for it.
/// </summary>
public class HelpScreenDisplay : MonoBehaviour
{
    public static bool isActive;

    void OnEnable()
    {
        isActive = true;
    }

    void OnDisable()
    {
        isActive = false;
    }
}
