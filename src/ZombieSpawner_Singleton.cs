/*
 * Keeps one spawner alive across scene loads; any later copy destroys its own GameObject.
 */
using UnityEngine;

public class ZombieSpawner_Singleton: MonoBehaviour {
	public static ZombieSpawner_Singleton instance = null;

	void Awake() {
		if(instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;
		} else if(instance != this) {
			Destroy(gameObject);
		}
	}
}
