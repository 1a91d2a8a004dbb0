/*
 * Flies a bullet object toward guiManager.targetLastShoot each gameplay frame and, on arrival,
 * resolves one hit on lastEnemy. A hit on a collider tagged Body or Head hides the bullet visuals,
 * freezes its rigidbody, counts the enemy down, and swaps the enemy for a ragdoll posed joint by
 * joint. It then spawns blood and pushes the ragdoll's pelvis. When no enemies remain,
 * ClearMission is invoked and the flight stops, and ShowUI later re-enables the collider and UI.
 * Call Start_FireBulletPlayerX to re-arm the one-hit latch, with lastEnemy set first.
 */
using UnityEngine;
using System.Collections;

public class BulletPlayer : MonoBehaviour {
	public GUIManager guiManager;
	public DataManager dataManager;
	public BulletFollow bulletFollow;
	public int speed = 60;
	public GameObject bloodSplatter;
	public GameObject bloodSpot;

	/// <summary>
	/// The first object to run Awake becomes the instance and persists across scene loads; any
	/// later copy destroys itself.
	/// </summary>
	public static BulletPlayer instance;
	/// <summary>
	/// Handed to EnemyHit on arrival, whose coroutine calls CompareTag on it, so it must be
	/// assigned before a flight reaches the target.
	/// </summary>
	public Collider lastEnemy;
	public Vector3 hitPoint;
	/// <summary>
	/// Disabled after every hit resolution and re-enabled by ShowUI.
	/// </summary>
	BoxCollider col;

	void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this) {
			// Destroy is deferred to the end of the frame, so a duplicate still runs the lines
			// below.
			Destroy(gameObject);
		}

		col = GetComponent<BoxCollider>();
	}

	/// <summary>
	/// These reads assume the other managers set their instances in their own Awake.
	/// </summary>
	void Start () {
		guiManager = GUIManager.instance;
		dataManager = DataManager.instance;
		bulletFollow = BulletFollow.instance;
	}
	
	void Update () {}

	Vector3 worldPos;

	/// <summary>
	/// One-shot latch that lets a flight trigger only one hit; only Start_FireBulletPlayerX sets it
	/// back to true.
	/// </summary>
	bool isActive = true;
	IEnumerator routine_FireBulletPlayer;
	/// <summary>
	/// Stops any running flight first, so only one flight coroutine moves the bullet.
	/// </summary>
	public void Start_FireBulletPlayerX() {
		isActive = true;

		if(routine_FireBulletPlayer != null) {
			StopCoroutine(routine_FireBulletPlayer);
		}
		routine_FireBulletPlayer = FireBulletPlayer(); 
		StartCoroutine(routine_FireBulletPlayer);
	}

	/// <summary>
	/// Keeps its previous value in any frame where the target is null.
	/// </summary>
	public float dist;
	public bool isTravelling;
	public Transform parentTargetLastShoot;

	/// <summary>
	/// Leaves isActive and isTravelling as they are.
	/// </summary>
	public void Stop_FireBulletPlayerX() {
		if(routine_FireBulletPlayer != null) {
			StopCoroutine(routine_FireBulletPlayer);
		}
	}

	IEnumerator FireBulletPlayer() {
		isTravelling = true;
		// Records the target's parent before arrival, because arrival unparents the target.
		parentTargetLastShoot = guiManager.targetLastShoot.transform.parent;
		while(true) {
			// Outside Gameplay nothing moves, but the loop keeps yielding, so flight resumes from
			// the same spot.
			if(GameManager.instance.gameState == GameManager.GameState.Gameplay) {
				if(guiManager.targetLastShoot != null) {
					dist = (guiManager.targetLastShoot.transform.position - transform.position).magnitude;
				}

				// Example: at speed 60 and 60 fps, each step is 60 × 1/60 = 1 unit, smaller than
				// this 2-unit window.
				if(dist < 2 && isActive == true) {
					isActive = false;
					// Once unparented and persistent, the target is no longer destroyed along with
					// a former parent hierarchy.
					guiManager.targetLastShoot.transform.parent = null;
					GameObject.DontDestroyOnLoad(guiManager.targetLastShoot);
					EnemyHit(lastEnemy);
				}

				// The step uses the heading from last frame's LookAt, so the bullet curves toward
				// a moving target.
				transform.position += transform.forward * speed * Time.deltaTime;
				transform.LookAt(guiManager.targetLastShoot.transform);
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Runs through Invoke by name once no enemies remain. It restores normal time, stops the
	/// follow camera, then unlocks the next mission (the last one has none), saves and reloads
	/// mission data.
	/// </summary>
	void ClearMission() {
		Time.timeScale = 1f;
		BulletFollow.instance.Stop_FollowBulletX();
		// Invoke runs on scaled time, and timeScale was just set to 1, so ShowUI follows after 2
		// seconds.
		Invoke("ShowUI", 2f);

		// The index is bounds-checked, so the last mission writes nothing here.
		if(dataManager.objective < dataManager.listObjective.Count)
			dataManager.listObjective[dataManager.objective].isMissionCleared = 1;
		dataManager.SaveAllData();
		dataManager.LoadAllData();
	}
	
	void ShowUI() {
		col.enabled = true;
		guiManager.UI.SetActive(true);
	}

	/// <summary>
	/// Returns the gun camera to its unzoomed state: FOV 60 and slider 0, a 0.5 s iTween move to
	/// ZoomOut_Point, the normal crosshair and shader, and eagle vision off.
	/// </summary>
	void ResetCam() {
		guiManager.targetCamera.fieldOfView = 60;
		guiManager.mainSlider.value = 0;
		guiManager.isCam = true;
		guiManager.gunCamera.gameObject.SetActive(true);
		iTween.MoveTo(guiManager.gunCamera.gameObject, iTween.Hash("position", guiManager.ZoomOut_Point.transform.position, "time", 0.5f));
		guiManager.crossHairNormal.SetActive(true);
		guiManager.crossHairZoom.SetActive(false);
		guiManager.buttonEagalVision_Obj.SetActive(false);
		guiManager.UIPanel_Top.SetActive(true);
		guiManager.isEagleVision = false;
		guiManager.mat_Cowboy.shader = guiManager.shader_Normal;
		guiManager.EagalVision(guiManager.shader_Normal);  
	}

	GameObject clone_bloodSplatter;
	GameObject clone_bloodSpot;
	/// <summary>
	/// Handle to the running hit coroutine; a new hit stops it, so only one pelvis push can be
	/// pending.
	/// </summary>
	Coroutine enemyHitInst;
	void EnemyHit(Collider other) {
		if(enemyHitInst != null) {
			StopCoroutine(enemyHitInst);
		}
		enemyHitInst = StartCoroutine(EnemyHit_Coroutine(other));
	}

	/// <summary>
	/// Set during joint copying; if no joint name matches, it keeps the previous hit's value.
	/// </summary>
	Transform pelvis;

	IEnumerator EnemyHit_Coroutine(Collider other) {
		// Only the Body and Head tags get a kill; any other tag falls straight through to the
		// collider disable and the remaining-enemy check.
		if(other.CompareTag("Body")) {
			guiManager.targetLastShoot.transform.parent = null;

			SoundManager.Instance.Play_VFX2(SoundManager.Instance.enemyHit);
			EnemyInfo ie = other.transform.root.GetComponent<EnemyInfo>();

			isTravelling = false;
			guiManager.bulletMesh.enabled = false;
			guiManager.bulletTrail.enabled = false;
			guiManager.bulletHalo.SetActive(false);
			GetComponent<Rigidbody>().isKinematic = true;
			speed = 0;
			// Only this Body branch resets timeScale to 1.
			Time.timeScale = 1f;

			dataManager.UpdateEnemyCount_Obj();
			guiManager.UpdateTextRemainingEnemies();

			// Destruction is deferred, so the root's transform and joints are still readable
			// below.
			Destroy(other.transform.root.gameObject);
			GameObject clone_ragdoll = EnemyManager.Instance.EnemyInstantiate(ie.type);
			clone_ragdoll.transform.position = other.transform.root.position;
			clone_ragdoll.transform.rotation = other.transform.root.rotation;

			// Removes the ragdoll 3 seconds after it spawns.
			Destroy(clone_ragdoll, 3f);

			clone_bloodSplatter = Instantiate(bloodSplatter);

			clone_bloodSplatter.transform.position = guiManager.targetLastShoot.transform.position;
			clone_bloodSplatter.transform.rotation = Quaternion.identity;
			clone_bloodSplatter.transform.LookAt(guiManager.clonePlayer.transform);

			// GetComponentsInChildren includes the root's own transform in both arrays.
			Transform[] ragdollJoints = clone_ragdoll.GetComponentsInChildren<Transform>();
			Transform[] currentJoints = other.transform.root.GetComponentsInChildren<Transform>();

			// Each ragdoll transform copies the pose of the first live transform with the same
			// name; break stops the search there. With 20 joints each, that is up to 400 name
			// compares.
			for(int a=0; a<ragdollJoints.Length; a++){
				for(int b=0; b<currentJoints.Length; b++){
					if(currentJoints[b].name.CompareTo(ragdollJoints[a].name) == 0){
						ragdollJoints[a].position = currentJoints[b].position;
						ragdollJoints[a].rotation = currentJoints[b].rotation;

						if(ragdollJoints[a].name == "Bip001 Pelvis") {
							pelvis = ragdollJoints[a];
						}
						else if(ragdollJoints[a].name == "genAssault_Hips") {
							pelvis = ragdollJoints[a];
						}

						break;
					}
				}
			}

			// Waits for the end of the frame so the copied pose is in place before the pelvis
			// velocity is set.
			yield return new WaitForEndOfFrame();

			// A unit-length targetDir gives the pelvis a speed of 50 units per second.
			pelvis.GetComponent<Rigidbody>().velocity = guiManager.targetDir * 50;
		}
		else if(other.CompareTag("Head")) {
			guiManager.targetLastShoot.transform.parent = null;

			SoundManager.Instance.Play_VFX2(SoundManager.Instance.enemyHit);
			EnemyInfo ie = other.transform.root.GetComponent<EnemyInfo>();
			// Adds 100 headshot coins to the entry at objective-1.
			dataManager.listObjective[dataManager.objective-1].reward_headshot_Coins += 100;

			isTravelling = false;
			guiManager.bulletMesh.enabled = false;
			guiManager.bulletTrail.enabled = false;
			guiManager.bulletHalo.SetActive(false);
			GetComponent<Rigidbody>().isKinematic = true;
			speed = 0;

			dataManager.UpdateEnemyCount_Obj();
			guiManager.UpdateTextRemainingEnemies();

			Destroy(other.transform.root.gameObject);
			GameObject clone_ragdoll = EnemyManager.Instance.EnemyInstantiate(ie.type);
			clone_ragdoll.transform.position = other.transform.root.position;
			clone_ragdoll.transform.rotation = other.transform.root.rotation;

			Destroy(clone_ragdoll, 3f);

			clone_bloodSplatter = Instantiate(bloodSplatter);

			clone_bloodSplatter.transform.position = guiManager.targetLastShoot.transform.position;
			clone_bloodSplatter.transform.LookAt(guiManager.clonePlayer.transform);

			Transform[] ragdollJoints = clone_ragdoll.GetComponentsInChildren<Transform>();
			Transform[] currentJoints = other.transform.root.GetComponentsInChildren<Transform>();

			for(int a=0; a<ragdollJoints.Length; a++){
				for(int b=0; b<currentJoints.Length; b++){
					if(currentJoints[b].name.CompareTo(ragdollJoints[a].name) == 0){
						ragdollJoints[a].position = currentJoints[b].position;
						ragdollJoints[a].rotation = currentJoints[b].rotation;

						if(ragdollJoints[a].name == "Bip001 Pelvis") {
							pelvis = ragdollJoints[a];
						}
						else if(ragdollJoints[a].name == "genAssault_Hips") {
							pelvis = ragdollJoints[a];
						}

						break;
					}
				}
			}

			yield return new WaitForEndOfFrame();

			pelvis.GetComponent<Rigidbody>().velocity = guiManager.targetDir * 50;
		}

		// Runs for every tag, including hits that were not resolved.
		col.enabled = false;
		// At zero remaining enemies, ClearMission runs 0.2 s later and the flight coroutine stops.
		if(dataManager.listObjective[dataManager.objective-1].remainingEnemies <= 0) {
			Invoke("ClearMission", 0.2f);
			Stop_FireBulletPlayerX();
		}

		// Ends the hit coroutine after one more frame.
		yield return 0;
	}
}
