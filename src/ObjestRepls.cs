/*
 * Offers an editor context-menu command that spawns a copy of resObj at each replaceObject's
 * position and rotation under this object.
 */
using UnityEngine;

public class ObjestRepls : MonoBehaviour
{
    public Transform[] targetObjects;
    public Transform[] replaceObject;

    public GameObject resObj;
    void Start()
    {

    }


    void Update()
    {

    }


    [ContextMenu("Replace1")]
    void Replace1()
    {
        for (int i = 0; i < replaceObject.Length; i++)
        {
            GameObject g = Instantiate(resObj, replaceObject[i].position, replaceObject[i].rotation);
            g.transform.parent = transform;
            // Scale is copied after parenting, so it is taken as local to this object.
            g.transform.localScale = replaceObject[i].localScale;
        }

    }


}
