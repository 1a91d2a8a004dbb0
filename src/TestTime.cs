using UnityEngine;

public class TestTime : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log("Time scale=" + Time.timeScale);
        }
        // Logs every frame, while the time scale needs the B key.
        Debug.Log("update =" + Time.deltaTime)   ;
    }
}
