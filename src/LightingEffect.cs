/*
 * At start, sets the intensity of every light in lt to 0.2.
 */
using UnityEngine;

public class LightingEffect : MonoBehaviour
{

    public Light[] lt;

    void Start()
    {

        ChangeIntensity(0.2f);
    }


    void Update()
    {

    }

    void ChangeIntensity(float value)
    {
        for (int i = 0; i < lt.Length; i++)
        {
            lt[i].intensity = value;

        }
    }
}
