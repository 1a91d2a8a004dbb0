/*
 * Each frame maps angleValue onto transValue in two linear pieces: minValue..midValue becomes
 * 0..0.5 and midValue..maxValue becomes 0.5..1, so midValue lands at 0.5.
 */
using UnityEngine;

public class TestMid : MonoBehaviour
{

    public float minValue;
    public float maxValue = 100;
    public float midValue = 25;

    public float angleValue = 0;
    public float transValue;

    // Update is called once per frame
    void Update()
    {
        float min = 0;
        float max = 0;
        float minTrans = 0;
        float maxTrans = 0;

        if (angleValue < midValue)
        {
            min = minValue;
            max = midValue;
            minTrans = 0;
            maxTrans = 0.5f;
        }
        else
        {
            min = midValue;
            max = maxValue;
            minTrans = 0.5f;
            maxTrans = 1f;
        }

        // Percent through the chosen piece; e.g. angle 60 with the defaults gives (60-25)/75*100 ≈
        // 46.7, so transValue ≈ 0.733.
        float total = ((angleValue - min) / (max - min)) * 100;
        float tr = (maxTrans - minTrans);
        float per = (tr * total) / 100;
        transValue = minTrans + per;
    }
}
