using UnityEngine;

public class Rotation : MonoBehaviour
{
    private float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // Horizontal drag spins about world Y, vertical about world Z, scaled by frame time.
            transform.Rotate(0, Input.GetAxis("Mouse X") * Time.deltaTime * speed, Input.GetAxis("Mouse Y") * Time.deltaTime * speed, Space.World);
        }
    }
}
