/*
 * DisplayObject logs every objective's isMissionCleared flag from DataManager, numbering them from
 * 1 rather than 0.
 */
using UnityEngine;

public class TempEditDatamanager : MonoBehaviour
{

    public int number = 0;
    void Start()
    {

    }


    void Update()
    {

    }

    void DisplayObject()
    {
        for (int i = 0; i < DataManager.instance.listObjective.Count; i++)
        {
            Debug.Log("No of =" + (i + 1) + " " + DataManager.instance.listObjective[i].isMissionCleared);
        }
    }
}
