/*
 * Hides its game object one second after each time it is enabled.
 */
using UnityEngine;

public class TextHeadshot : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("Disable", 1);
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        
    }
}
