/*
 * Keeps the first EventSystem_Singleton alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class EventSystem_Singleton : MonoBehaviour {

	public static EventSystem_Singleton instance;

	void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this) {
			Destroy(gameObject);
		}
	}
}
