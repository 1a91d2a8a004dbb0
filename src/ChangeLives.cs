/*
 * Empty component; Start and Update contain no code.
 */
using UnityEngine;

public class ChangeLives : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
