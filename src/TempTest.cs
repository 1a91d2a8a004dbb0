/*
 * Hides blast at start, then shows it on a left click and hides it on a right click; a left click
 * wins if both come together.
 */
using UnityEngine;


public class TempTest : MonoBehaviour
{
    public GameObject blast;


    void Start()
    {
        blast.SetActive(false);
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("on");
            blast.SetActive(true);
        }
        else if (Input.GetMouseButtonDown(1))
        {
            Debug.Log("off");
            blast.SetActive(false);
        }
    }

    void WavemodeIncDemage()
    {

    }

}
