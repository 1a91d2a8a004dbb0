/*
 * Makes an enemy sniper face the player when it spawns and fire one fatal shot after shootTime
 * seconds. The shot zeroes the current objective's HP in DataManager, updates GUIManager's HP
 * slider and runs the death sequence. In that sequence the player's rifles hide, input stops, the
 * camera swings to the death point and, two seconds later, the failed screen appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class SniperEnemyController : MonoBehaviour {
	Vector3 playerPosition; //store previous player position
	public Transform m24Child; //store gun object
	public float shootTime = 1f;
	void Awake() {
		// Runs in Awake so the gun is found before Start aims it; if there is no M24 child, this
		// stays null.
		m24Child = transform.FindChild ("M24");
	}
	// Use this for initialization
	void Start () {
		playerPosition = GUIManager.instance.clonePlayer.transform.position;
		// Setting y to the sniper's own height keeps the body turning only around its vertical
		// axis, while the gun below aims at the true position.
		playerPosition.y = transform.position.y;
		// Look at the player target at the beginning
		transform.LookAt(playerPosition);
		// The gun will look at the player target at the beginning
		m24Child.LookAt(GUIManager.instance.clonePlayer.transform.position);
		Invoke ("ShiperShoot", shootTime);

	}

	public void ShiperShoot() {
		// objective is 1-based: objective 1 reads listObjective[0].
		DataManager.instance.listObjective [DataManager.instance.objective - 1].HP = 0f;
		GUIManager.instance.sliderHP.GetComponent<Slider> ().value = DataManager.instance.listObjective [DataManager.instance.objective - 1].HP / 100f;
		SoundManager.Instance.Play_EnemySniper ();


		// HP was just set to 0, so this branch runs on each shot.
		if (DataManager.instance.listObjective [DataManager.instance.objective - 1].HP <= 0f) {
			Transform[] listChildGuns = GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform> ();
			for (int i = 0; i < listChildGuns.Length; i++) {
				if (listChildGuns [i].gameObject.name == "AS50_AS-369")
					listChildGuns [i].gameObject.SetActive (false);
				else if (listChildGuns [i].gameObject.name == "M200_J49")
					listChildGuns [i].gameObject.SetActive (false);
				else if (listChildGuns [i].gameObject.name == "M24_AV.90")
					listChildGuns [i].gameObject.SetActive (false);
				else if (listChildGuns [i].gameObject.name == "SVD_NSF")
					listChildGuns [i].gameObject.SetActive (false);
			}
			BleedBehavior.BloodAmount = 0.8f;
			GUIManager.instance.clonePlayer.GetComponentInChildren<TouchInput> ().enabled = false;
			GUIManager.instance.clonePlayer.GetComponentInChildren<BleedBehavior> ().autoFadeOut = false;
			iTween.RotateTo(GUIManager.instance.targetCamera.gameObject, GUIManager.instance.death_Point.transform.eulerAngles, 1f);
			iTween.MoveTo(GUIManager.instance.targetCamera.gameObject, GUIManager.instance.death_Point.transform.position, 1f);
			// Two seconds lets the one-second camera tweens finish before the failed screen
			// appears.
			Invoke ("ShowFailedScreen", 2f);
			Debug.Log ("FAILED !!!!");
			GUIManager.instance.UpdateTextTotalCoinsObjectiveX_LevelFailed ();
			DataManager.instance.isGameOver = true;
		}

	}

	void ShowFailedScreen() {
		GUIManager.instance.CleanUp ();
		GUIManager.instance.DisplayObjectiveFailedScreen ();
	}
}
