/*
 * Keeps the first UICamera_Singleton alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class UICamera_Singleton : MonoBehaviour {
	public static UICamera_Singleton instance;
	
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
