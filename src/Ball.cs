/*
 * Bounces a rigidbody off an object named floor and lets one click per bounce slam it downward.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{

    private Rigidbody rg;
    public float maxJumpValue;
    public float verticleSpeed = 1f;
    public float horizontalSpeed = 1f;
    bool isVelocityAdd = true;

    private void Awake()
    {
        rg = GetComponent<Rigidbody>();
    }
    void Start()
    {
        
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
           Vector3 tempVelocity = rg.velocity;

            // Only while falling and once per bounce: a downward speed of -2 becomes -12, and the
            // floor collision re-arms the flag.
            if (tempVelocity.y < 0 && isVelocityAdd)
            {
                isVelocityAdd = false;
                tempVelocity.y *= 6;
                Debug.Log("add velocity" + tempVelocity);
                rg.velocity = tempVelocity;
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "floor")
        {
            Debug.Log("floor");
            isVelocityAdd = true;
            // Replaces the whole velocity, so any sideways motion is dropped on each bounce.
            rg.velocity = new Vector3(0, 10, 0);
        }
    }
}
