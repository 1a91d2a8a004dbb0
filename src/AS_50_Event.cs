/*
 * Logs shoot and reload callbacks and passes each on to the GUIManager singleton.
 */
using UnityEngine;

public class AS_50_Event : MonoBehaviour
{
    void Event_Shoot(){
        print ("==Event Shoot");
        GUIManager.instance.CheckMagazineCapacity();
    }

    void Event_Reload(){
        print ("==Event Reload");
        GUIManager.instance.ChangeTrigger();
    }
}
