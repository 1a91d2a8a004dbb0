/*
 * Keeps one UI_Singleton across scene loads; any later copy is destroyed in Awake.
 */
using UnityEngine;

public class UI_Singleton : MonoBehaviour {
	public static UI_Singleton instance;
	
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
