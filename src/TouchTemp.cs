/*
 * Rotates the object by touch drags: a touch beginning arms rotation, moving or stationary touches
 * turn it by their screen-normalised movement, and a touch ending disarms it. All touches share
 * one isDown flag, so any touch ending stops rotation for the others.
 */
using UnityEngine;

public class TouchTemp : MonoBehaviour
{
    float senX = 1f;
    float senY = 1f;
    float s = 1f;
    float rotationSpeed = 20;
    Vector3 rotationVector;
    bool isDown;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0) {
            for (int i = 0; i < Input.touchCount; i++) {
                if (Input.GetTouch(i).phase == TouchPhase.Began) {
                    Debug.Log("===****************touch phse Began****************==="+ i);
                    isDown = true;
                }
                else if ((Input.GetTouch(i).phase == TouchPhase.Moved ||
                    Input.GetTouch(i).phase == TouchPhase.Stationary)
                    && isDown) {
                    float dragX = Input.GetTouch(i).deltaPosition.x / Screen.width;
                    float dragY = Input.GetTouch(i).deltaPosition.y / Screen.height;
                    // Horizontal drag turns the object about the Y axis and vertical drag about
                    // the negative X axis.
                    rotationVector = new Vector3(-dragY, dragX);

                    // Dividing by the touch's deltaTime turns movement into a rate, which
                    // Time.deltaTime scales back to a per-frame amount.
                    rotationVector.x = rotationVector.x * senX * s / Input.GetTouch(i).deltaTime;
                    rotationVector.y = rotationVector.y * senY * s / Input.GetTouch(i).deltaTime;
                    transform.Rotate(rotationVector * Time.deltaTime * rotationSpeed);

                }
                else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
                    Debug.Log("===**************touch phse ENDED*****************==="+ i);
                    isDown = false;
                }
            }
        }
	}
	
}
