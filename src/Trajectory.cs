/*
 * Works as a mouse slingshot: dragging pulls the object away from its start position and places
 * sphere markers along the predicted path, and releasing launches it toward home with velocity
 * proportional to the pull. FixedUpdate then applies gravity until ReturnHome, scheduled two
 * seconds after release, puts it back, stops it and shows the markers at home.
 */
using UnityEngine;

public class Trajectory : MonoBehaviour
{
    public float force = 4;
    public int samples = 15;
    public float spacing = 0.1f;

    Vector3 offset;
    Vector3 home = Vector3.zero;
    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// While true, FixedUpdate leaves the object still; it starts true so nothing moves before the
    /// first release.
    /// </summary>
    bool freeze = true;

    GameObject[] indicators;

    // Use this for initialization
    void Start()
    {
        home = transform.position;

        // Markers are built once; samples must be at least one because DisplayIndicators writes
        // indicators[0].
        indicators = new GameObject[samples];
        for (int i = 0; i < indicators.Length; i++)
        {
            GameObject new_obj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            new_obj.GetComponent<Collider>().enabled = false;
            new_obj.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            indicators[i] = new_obj;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (!freeze)
        {
            velocity.y += (Physics.gravity.y * Time.fixedDeltaTime);
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    void ReturnHome()
    {
        transform.position = home;
        velocity = Vector3.zero;
        freeze = true;
        ShowHideIndicators(true);
    }

    void ShowHideIndicators(bool show)
    {
        for (int i = 0; i < indicators.Length; i++)
        {
            indicators[i].GetComponent<Renderer>().enabled = show;
            indicators[i].transform.position = home;
        }
    }

    void OnMouseDown()
    {
        Vector3 mousePosition = Input.mousePosition;
        // ScreenToWorldPoint needs a distance from the camera, here the depth gap between camera
        // and object, so the dragged point stays in the object's plane.
        mousePosition.z = transform.position.z - Camera.main.transform.position.z;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        offset = transform.position - mousePosition;
    }

    void OnMouseDrag()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = transform.position.z - Camera.main.transform.position.z;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        transform.position = mousePosition + offset;
        DisplayIndicators();
    }

    void OnMouseUp()
    {
        Invoke("ReturnHome", 2);
        // E.g. force 4 with the object dragged 1 unit below home gives an upward velocity of 4.
        velocity = force * (home - transform.position);
        freeze = false;
        ShowHideIndicators(false);
    }

    void DisplayIndicators()
    {
        indicators[0].transform.position = transform.position;
        Vector3 new_pos = transform.position;
        float vy = (force * (home - transform.position)).y;
        float t = 0;
        new_pos.y = 0;

        for (int i = 1; i < indicators.Length; i++)
        {
            new_pos += (force * (home - transform.position)) * spacing;
            t += spacing;
            // Height comes from the closed-form projectile equation starting at the drag point,
            // while the other axes advance by spacing times the launch velocity, so marker i sits
            // at time i*spacing.
            new_pos.y = vy * t + 0.5f * Physics.gravity.y * t * t + transform.position.y;
            indicators[i].transform.position = new_pos;
        }
    }

}
