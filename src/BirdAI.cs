/*
 * Bobs the object up and down between its start height plus uparLimite and minus lowerLimite while
 * spinning it about the y axis.
 */
using UnityEngine;

public class BirdAI : MonoBehaviour
{

    Transform t;
    Vector3 uparPosition;
    Vector3 lowerPosition;

    public float uparLimite = 1;
    public float lowerLimite = 1;

    public float speed = 1;
    public float rotationSpeed = 1;
    public bool isRotationInverse = false;

    private void Awake()
    {
        t = transform;
    }
    void Start()
    {
        uparPosition = t.position;
        uparPosition.y += uparLimite;

        lowerPosition = t.position;
        lowerPosition.y -= lowerLimite;

        if (isRotationInverse)
        {
            rotationSpeed = -rotationSpeed;
        }

        // Random.Range with ints excludes the upper bound, so this is a 50/50 choice of starting
        // upward or downward.
        if (Random.Range(0, 2) == 1)
        {
            speed = -speed;
        }
    }


    void Update()
    {

        // The step is scaled by a fresh random factor between 1 and 2 each frame, so the pace
        // varies.
        t.position += new Vector3(0, Time.deltaTime * speed * Random.Range(1f, 2f), 0);

        // Turns back at a limit. Overshoot of up to one frame's step past the limit is possible.
        if (t.position.y > uparPosition.y || t.position.y < lowerPosition.y)
        {
            speed = t.position.y > uparPosition.y ? -Mathf.Abs(speed) : Mathf.Abs(speed);
        }

        transform.Rotate(0, Time.deltaTime * rotationSpeed, 0);
    }
}
