using UnityEngine;

public class SniperGunMuzzleFlash : MonoBehaviour {
	public static SniperGunMuzzleFlash Instance;
	public GameObject muzzleFlash;

	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		muzzleFlash.SetActive (false);
	}

	public void Flash() {
		// Switching it off first restarts the flash if it is still showing from the last shot.
		muzzleFlash.SetActive (false);
		muzzleFlash.SetActive (true);
		// Each call moves the switch-off to 2 seconds after it.
		CancelInvoke ("FlashOff");
		Invoke ("FlashOff", 2f);
	}

	void FlashOff() {
		muzzleFlash.SetActive (false);
	}
}
