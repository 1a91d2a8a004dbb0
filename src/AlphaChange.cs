/*
 * Fades this object's material by how far its yaw lies from 90 or 270 degrees. The yaw is folded
 * into alphaAngle every frame, turned into tranValue only while the left button is held, and
 * written to the alpha every frame.
 */
using UnityEngine;

public class AlphaChange : MonoBehaviour
{

    public float currentAngle;
    public float alphaAngle;
    public float tranValue;
    public Material mat;

    Color c;

    public float midValue = 45f;

    private void Awake()
    {
        mat = GetComponent<MeshRenderer>().material;
        c = mat.color;
    }
    void Start()
    {
        
    }


    void Update()
    {
        currentAngle = transform.rotation.eulerAngles.y;


        if (currentAngle < 90)
        {
            alphaAngle = 90 - currentAngle;
        }
        else if (currentAngle > 90 && currentAngle < 180)
        {
            alphaAngle = currentAngle - 90;
        }
        else if (currentAngle > 180 && currentAngle < 270)
        {
            alphaAngle = 270 - currentAngle;
        }
        else if (currentAngle > 270 && currentAngle < 360)
        {
            alphaAngle = currentAngle - 270;
        }


        if (Input.GetMouseButton(0))
        {

            float defaultValue = midValue / 90;
            float tempValue = (90 - midValue) / 90;

            // Below midValue the angle is divided by midValue, otherwise by 90 - midValue; with
            // midValue 30, angle 20 gives 0.67 and angle 60 gives 1.
            if (alphaAngle < midValue)
            {
                tranValue = alphaAngle / (defaultValue * 90);
            }
            else
            {
                tranValue = alphaAngle / (tempValue * 90);
            }
        }
        c.a = tranValue;
        mat.color = c;

    }
}
