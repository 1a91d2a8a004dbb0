/*
 * While the left button is held, horizontal mouse movement turns the object about y; every frame
 * the yaw is then folded into yAngle, its distance from the nearer of 90 or 270 degrees.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public float yAngle;
    public float currentYAngle;

    public float speed = 100f;
    void Start()
    {
        
    }


    void Update()
    {

        if (Input.GetMouseButton(0))
        {

            float ay = Input.GetAxis("Mouse X");
            float ax = Input.GetAxis("Mouse Y");

            // The negative sign means dragging right gives a negative yaw change, scaled by speed
            // per second.
            transform.Rotate(0, (-ay * Time.deltaTime * speed), 0);
        }

        currentYAngle = transform.rotation.eulerAngles.y;

        if(currentYAngle < 90)
        {
            yAngle = 90 - currentYAngle;
        }
        else if(currentYAngle > 90 && currentYAngle < 180)
        {
            yAngle = currentYAngle - 90;
        }
        else if (currentYAngle > 180 && currentYAngle < 270)
        {
            yAngle = 270 - currentYAngle;
        }
        else if (currentYAngle > 270 && currentYAngle < 360)
        {
            yAngle = currentYAngle - 270;
        }

    }
}
