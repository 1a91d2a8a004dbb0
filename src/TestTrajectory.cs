/*
 * Sends the object along a gravity arc from the inspector velocity once the left mouse button is
 * pressed, stepping it in FixedUpdate; the right button restores the position and velocity
 * recorded in Start.
 */
using UnityEngine;

public class TestTrajectory : MonoBehaviour
{
    public Vector3 velocity;

    bool isActive;
    Vector3 startPos;
    Vector3 startVelocity;

    // Use this for initialization
    void Start()
    {
        startVelocity = velocity;
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isActive = true;
        }
        else if (Input.GetMouseButtonDown(1))
        {
            Reset();
        }
    }

    private void FixedUpdate()
    {
        if (isActive)
        {
            // Velocity is updated before position, so each step moves the object with the new
            // velocity.
            velocity.y += (Physics.gravity.y * Time.fixedDeltaTime);
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    void Reset()
    {
        isActive = false;
        transform.position = startPos;
        velocity = startVelocity;
    }

}
