/*
 * Keeps one TargetLastShoot across scene loads through a static instance; later copies destroy
 * themselves.
 */
using UnityEngine;

public class TargetLastShoot : MonoBehaviour {
	public static TargetLastShoot instance;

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
