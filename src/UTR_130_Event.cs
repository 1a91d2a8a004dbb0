/*
 * Forwards Event_Shoot to GUIManager.CheckMagazineCapacity and Event_Reload to
 * GUIManager.ChangeTrigger.
 */
using UnityEngine;

public class UTR_130_Event : MonoBehaviour {

	void Event_Shoot() {
		GUIManager.instance.CheckMagazineCapacity();
	}

	void Event_Reload() {
		GUIManager.instance.ChangeTrigger();
	}
}
