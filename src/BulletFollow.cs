/*
 * Drives a singleton camera that follows a target while slowing game time according to
 * BulletPlayer.instance.dist. Start_FollowBulletX enables the camera, restarts the per-frame
 * follow coroutine and plays a slow-motion clip. Stop_FollowBulletX halts the coroutine, reapplies
 * the last saved rotation v3 and disables the camera three seconds later.
 */
using UnityEngine;
using System.Collections;

public class BulletFollow : MonoBehaviour {

	public Transform target;
	public float distance = 3.0f;
	public float maxDistance = 7.0f;
	public float height = 3.0f;
	public float maxHeight = 5.0f;
	public float startAngle = 90f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 10.0f;

	public static BulletFollow instance;

	private Camera cam;
	private float range;
	private float first;
	private float second;
	private float third;
	private Vector3 wantedPosition;
	[HideInInspector]
	public Vector3 v3;
	IEnumerator routine_FollowBullet;

	void Awake(){
		// The first instance survives scene loads, and any later duplicate is destroyed.
		if (instance == null) {
			DontDestroyOnLoad (this.gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy(this.gameObject);
		}

		cam = GetComponent<Camera> ();
	}

	// Use this for initialization
	void Start () 
	{
		cam.enabled = false;
	}

	public void Start_FollowBulletX(){
		// A switch-off pending from an earlier stop would otherwise disable the camera mid-follow.
		CancelInvoke ("DisableCamera");
		cam.enabled = true;

		// Stopping the old coroutine keeps two follow loops from moving the camera at once.
		if (routine_FollowBullet != null) {
			StopCoroutine (routine_FollowBullet);
		}

		routine_FollowBullet = FollowBullet();
		StartCoroutine (routine_FollowBullet);

		SoundManager.Instance.Play_VFX1WithForce (SoundManager.Instance.slowMotionClip);
	}

	public void Stop_FollowBulletX(){
		if (routine_FollowBullet != null) {
			StopCoroutine (routine_FollowBullet);
		}

		transform.eulerAngles = v3;
		// The camera stays on for three seconds after impact before being switched off, unless a
		// new follow starts first.
		Invoke ("DisableCamera", 3f);
	}

	IEnumerator FollowBullet(){
		// With dist 90, range is 30, so the scale is 0.5 below 90 down to 60, 0.8 below 60 and
		// above 30, and 0.5 at 30 or less; at exactly 90, timeScale is left unchanged.
		range = BulletPlayer.instance.dist / 3;
		first = BulletPlayer.instance.dist;
		second = BulletPlayer.instance.dist - range;
		third = second - range;

		while (true) {
			if (BulletPlayer.instance.dist < first && BulletPlayer.instance.dist >= second) {
				Time.timeScale = 0.5f;
			} else if (BulletPlayer.instance.dist <= second && BulletPlayer.instance.dist > third) {
				Time.timeScale = 0.8f;
			} else if (BulletPlayer.instance.dist <= third) {
				Time.timeScale = 0.5f;
			}

			// Within 2 units the camera stops moving, though the loop keeps running until stopped.
			if (BulletPlayer.instance.dist > 2) {
				Vector3 eulerAngle = target.localEulerAngles;

				if (eulerAngle.y > 1f) {
					eulerAngle.y--;
				}

				target.localEulerAngles = eulerAngle;

				// Distance and height grow by 0.1 per frame and are not reset here, so a later
				// follow starts from the grown values.
				if (distance < maxDistance) {
					distance += 0.1f;
				}

				if (height < maxHeight) {
					height += 0.1f;
				}

				if (followBehind) {
					wantedPosition = target.TransformPoint(0, height, -distance);
				} else {
					wantedPosition = target.TransformPoint(0, height, distance);
				}

				transform.position = wantedPosition;

				if(smoothRotation){
					Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
					transform.rotation = wantedRotation;
				}else{
					transform.LookAt(target, target.up);
				}

				// Roll is cleared, and the result is kept for Stop_FollowBulletX to restore.
				v3 = transform.eulerAngles;
				v3.z = 0f;
				transform.eulerAngles = v3;
			}

			yield return 0;
		}
	}

	void DisableCamera(){
		cam.enabled = false;
	}
}
