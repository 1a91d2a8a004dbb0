/*
 * Component with empty Start and Update methods and no fields.
 */
using UnityEngine;

public class RectTest : MonoBehaviour
{

    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
