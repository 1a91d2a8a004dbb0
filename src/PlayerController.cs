/*
 * Runs the player's gun and the round flow of a wave-based zombie mode. The fire button or the S
 * key starts one looping coroutine that casts a ray from the screen centre every delayFiring
 * seconds while firing is held and the game is in Gameplay. A ray that hits a barrel blasts it,
 * and one that hits a tagged zombie collider lowers HP on that zombie's root. On a kill, a ragdoll
 * is spawned, posed bone by bone to match the zombie and pushed along the shot, and the current
 * round's remaining count drops. When that count reaches zero, NextRound either ends the wave mode
 * or shows the round-complete panel, advances currentRound and restarts spawning. All round data
 * is reached through dataManager with 1-based wave and currentRound indices, so both must be at
 * least 1 while shots land.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Used to aim the ray from the screen centre, and its local z rotation is tweened to 90
	/// degrees on death.
	/// </summary>
	public Camera cam;
	/// <summary>
	/// The animator's "State" integer is 1 while firing and 0 when stopped.
	/// </summary>
	public Animator animGun;

	/// <summary>
	/// Only element 0 of this array and of ragdoll_Zombie_2 is spawned below.
	/// </summary>
	public GameObject[] ragdoll_Zombie_1;
	public GameObject[] ragdoll_Zombie_2;
	/// <summary>
	/// One ragdoll prefab serves both zombie type 3 and type 4 kills; type 4 rescales it.
	/// </summary>
	public GameObject ragdoll_Zombie_3;

	/// <summary>
	/// Must not be empty, since every hit picks an element with Random.Range(0, blood.Length).
	/// </summary>
	public GameObject[] blood;
	public GameObject bloodFall;

	public GameObject muzzleFlash;

	/// <summary>
	/// Read by the firing coroutine on every tick, so clearing it pauses shots even if the
	/// coroutine is still running.
	/// </summary>
	public bool isShoot;


	public float HP_Player_W = 100;
	public DataManager dataManager;
	public GUIManager guiManager;
	/// <summary>
	/// Assigned in Start, so it is null until this component has started.
	/// </summary>
	public static PlayerController instance;

	private bool isExecuteOnce;
	/// <summary>
	/// Seconds between ray casts while firing, so 0.1 allows up to ten shots a second.
	/// </summary>
	[Range(0, 1f)] public float delayFiring = 0.1f;

	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Holds the single running fire loop. Every start path stops the old one first, so two loops
	/// never double the fire rate.
	/// </summary>
	public IEnumerator routine_Shooting;
	/// <summary>
	/// Set during each kill's bone matching to the ragdoll bone that receives the knockback
	/// velocity.
	/// </summary>
	private Transform pelvis;
	private bool isAlive = true;

	/// <summary>
	/// Reads the DataManager and GUIManager singletons, which must already be assigned when this
	/// Start runs.
	/// </summary>
	void Start()
	{
		instance = this;
		// The flash stays hidden until firing begins.
		muzzleFlash.SetActive(false);
		dataManager = DataManager.instance;
		guiManager = GUIManager.instance;
	}

	public void ButtonDown()
	{
		// The looping gun sound plays only in Gameplay. ButtonUp stops it.
		if (GameManager.instance.gameState == GameManager.GameState.Gameplay)
		{
			SoundManager.Instance.Play_VFX3InLoop(SoundManager.Instance.machineGun);
			isShoot = true;
			muzzleFlash.SetActive(true);

			// Restarting rather than adding a loop keeps shots at one per delayFiring, even after
			// repeated presses.
			if (routine_Shooting != null) { StopCoroutine(routine_Shooting); }
			routine_Shooting = StartShooting();
			StartCoroutine(routine_Shooting);

			animGun.SetInteger("State", 1);


		}
	}

	/// <summary>
	/// Does no state check, so it also serves as the general stop used on death and on wave
	/// completion.
	/// </summary>
	public void ButtonUp()
	{
		muzzleFlash.SetActive(false);
		SoundManager.Instance.Stop_VFX3();
		if (routine_Shooting != null) { StopCoroutine(routine_Shooting); }

		isShoot = false;
		animGun.SetInteger("State", 0);
	}
	/// <summary>
	/// The S key mirrors ButtonDown and ButtonUp for the shooting and the flash, but it neither
	/// starts nor stops the looping gun sound.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			if (GameManager.instance.gameState == GameManager.GameState.Gameplay)
			{
				isShoot = true;
				muzzleFlash.SetActive(true);

				if (routine_Shooting != null) { StopCoroutine(routine_Shooting); }
				routine_Shooting = StartShooting();
				StartCoroutine(routine_Shooting);

				animGun.SetInteger("State", 1);


			}
		}
		else if (Input.GetKeyUp(KeyCode.S))
		{
			muzzleFlash.SetActive(false);
			if (routine_Shooting != null) { StopCoroutine(routine_Shooting); }

			isShoot = false;
			animGun.SetInteger("State", 0);
		}
	}

	/// <summary>
	/// Loops forever and ends only through StopCoroutine. It checks isShoot and the game state on
	/// each pass, so leaving Gameplay pauses shooting without ending the loop.
	/// </summary>
	private IEnumerator StartShooting()
	{
		while (true)
		{
			if (isShoot && GameManager.instance.gameState == GameManager.GameState.Gameplay)
			{
				// Integer division gives the screen centre in pixels, for example (960, 540) on a
				// 1920 by 1080 screen.
				ray = cam.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));

				// Only the first collider within 100 units counts, so a nearer object shields
				// anything behind it.
				if (Physics.Raycast(ray, out hit, 100f))
				{
					if (hit.collider.CompareTag("Pickup_Barrel"))
					{
						// A collider tagged Pickup_Barrel must carry a MetalBarrel component.
						hit.collider.GetComponent<MetalBarrel>().Blast();

						guiManager.ExplosionDamage(hit.collider.transform.position, 8);
					}

					else if (hit.collider.CompareTag("Body_Zombie_1") || hit.collider.CompareTag("Head_Zombie_1"))
					{
						// DamageManagerWave and EnemyController_W are looked up on the hierarchy
						// root, not on the collider that was hit.
						Transform parentObj = hit.transform.root;
						DamageManagerWave dmgManager = parentObj.GetComponent<DamageManagerWave>();
						// Damage equals the current round's zombieDamage times the selected gun's
						// damage. For example, 2 times 5 takes 10 HP per shot, and head and body
						// tags deal the same amount.
						dmgManager.HP -= dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].zombieDamage * dataManager.survivalGuns[dataManager.currentSurvivalGun - 1].damage;


						GameObject clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

						// A hit that brings HP to zero or below kills.
						if (dmgManager.HP <= 0)
						{
							AudioSource.PlayClipAtPoint(SoundManager.Instance.zombieHit, hit.transform.position, 1);
							// Destroy below takes effect only at the end of the frame. The root
							// and its bones stay readable for the pose copy, and disabling the
							// collider keeps it from taking further hits.
							hit.collider.enabled = false;
							Destroy(hit.collider.transform.root.gameObject);
							guiManager.listCloneEnemy_Wave.Remove(hit.collider.transform.root.gameObject);

							// The ragdoll starts at the zombie root's position and rotation and
							// removes itself after 3 seconds.
							GameObject ragdollObj = Instantiate(ragdoll_Zombie_1[0], hit.collider.transform.root.transform.position, hit.collider.transform.root.transform.rotation);
							Destroy(ragdollObj, 3);

							Transform[] ragdollParts = ragdollObj.GetComponentsInChildren<Transform>();
							Transform[] enemyParts = hit.transform.root.GetComponentsInChildren<Transform>();

							// For each ragdoll transform, this finds the first zombie transform
							// with the same name and copies its world position and rotation, so
							// the ragdoll starts in the zombie's last pose. Ragdoll bones with no
							// match keep the prefab's pose.
							for (int ragdollTx = 0; ragdollTx < ragdollParts.Length; ragdollTx++)
							{
								for (int enemyTx = 0; enemyTx < enemyParts.Length; enemyTx++)
								{
									if (enemyParts[enemyTx].name.CompareTo(ragdollParts[ragdollTx].name) == 0)
									{
										ragdollParts[ragdollTx].position = enemyParts[enemyTx].position;
										ragdollParts[ragdollTx].rotation = enemyParts[enemyTx].rotation;

										// Root_M is the bone that gets the push, so the type 1 and
										// type 2 ragdoll prefabs need a bone with that name.
										if (ragdollParts[ragdollTx].name == "Root_M")
										{
											pelvis = ragdollParts[ragdollTx];
										}

										break;
									}
								}
							}


							Vector3 direction = (hit.point - transform.position).normalized;
							// The integer overload of Random.Range excludes its maximum, so the
							// speed is 25 to 74 along the line from the player to the hit point.
							pelvis.GetComponent<Rigidbody>().velocity = direction * UnityEngine.Random.Range(25, 75);


							clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

							// Drops the remaining count of the round in progress, which the GUI
							// text refresh just below reads.
							dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;

							guiManager.UpdateTextRemainingEnemies_Wave();

							// Using <= rather than == still starts NextRound if the count has
							// fallen below zero.
							if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
							{
								StartCoroutine(NextRound());
							}

						}
						else
						{
							// After a hit that does not kill, prevState is set to 0 when the
							// zombie was chasing and 1 when it was attacking. Any other state
							// leaves prevState unchanged.
							if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().chaseState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 0;
							}
							else if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().attackState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 1;
							}
						}
					}
					else if (hit.collider.CompareTag("Body_Zombie_2") || hit.collider.CompareTag("Head_Zombie_2"))
					{
						// Follows the same flow as type 1, with ragdoll_Zombie_2[0] and the Root_M
						// bone.
						Transform parentObj = hit.transform.root;
						DamageManagerWave dmgManager = parentObj.root.GetComponent<DamageManagerWave>();
						dmgManager.HP -= dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].zombieDamage * dataManager.survivalGuns[dataManager.currentSurvivalGun - 1].damage;


						GameObject clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

						if (dmgManager.HP <= 0)
						{
							AudioSource.PlayClipAtPoint(SoundManager.Instance.zombieHit, hit.transform.position, 1);
							hit.collider.enabled = false;
							Destroy(hit.collider.transform.root.gameObject);
							guiManager.listCloneEnemy_Wave.Remove(hit.collider.transform.root.gameObject);

							GameObject ragdollObj = Instantiate(ragdoll_Zombie_2[0], hit.collider.transform.root.transform.position, hit.collider.transform.root.transform.rotation);
							Destroy(ragdollObj, 3);

							Transform[] ragdollParts = ragdollObj.GetComponentsInChildren<Transform>();
							Transform[] enemyParts = hit.transform.root.GetComponentsInChildren<Transform>();

							for (int ragdollTx = 0; ragdollTx < ragdollParts.Length; ragdollTx++)
							{
								for (int enemyTx = 0; enemyTx < enemyParts.Length; enemyTx++)
								{
									if (enemyParts[enemyTx].name.CompareTo(ragdollParts[ragdollTx].name) == 0)
									{
										ragdollParts[ragdollTx].position = enemyParts[enemyTx].position;
										ragdollParts[ragdollTx].rotation = enemyParts[enemyTx].rotation;

										if (ragdollParts[ragdollTx].name == "Root_M")
										{
											pelvis = ragdollParts[ragdollTx];
										}

										break;
									}
								}
							}


							Vector3 direction = (hit.point - transform.position).normalized;
							pelvis.GetComponent<Rigidbody>().velocity = direction * UnityEngine.Random.Range(25, 75);


							clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

							dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;

							guiManager.UpdateTextRemainingEnemies_Wave();

							if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
							{
								StartCoroutine(NextRound());
							}
						}
						else
						{
							if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().chaseState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 0;
							}
							else if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().attackState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 1;
							}
						}
					}
					else if (hit.collider.CompareTag("Body_Zombie_3") || hit.collider.CompareTag("Head_Zombie_3"))
					{
						// Follows the same flow, but it uses ragdoll_Zombie_3 and the CATRigSpine1
						// bone, destroys the zombie after the count update and plays a voice clip
						// on every kill.
						Transform parentObj = hit.transform.root;
						DamageManagerWave dmgManager = parentObj.root.GetComponent<DamageManagerWave>();
						dmgManager.HP -= dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].zombieDamage * dataManager.survivalGuns[dataManager.currentSurvivalGun - 1].damage;

						GameObject clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

						if (dmgManager.HP <= 0)
						{
							AudioSource.PlayClipAtPoint(SoundManager.Instance.zombieHit, hit.transform.position, 1);
							hit.collider.enabled = false;

							GameObject ragdollObj = Instantiate(ragdoll_Zombie_3, hit.collider.transform.root.transform.position, hit.collider.transform.root.transform.rotation);
							Destroy(ragdollObj, 3);

							Transform[] ragdollParts = ragdollObj.GetComponentsInChildren<Transform>();
							Transform[] enemyParts = hit.transform.root.GetComponentsInChildren<Transform>();

							for (int ragdollTx = 0; ragdollTx < ragdollParts.Length; ragdollTx++)
							{
								for (int enemyTx = 0; enemyTx < enemyParts.Length; enemyTx++)
								{
									if (enemyParts[enemyTx].name.CompareTo(ragdollParts[ragdollTx].name) == 0)
									{
										ragdollParts[ragdollTx].position = enemyParts[enemyTx].position;
										ragdollParts[ragdollTx].rotation = enemyParts[enemyTx].rotation;

										if (ragdollParts[ragdollTx].name == "CATRigSpine1")
										{
											pelvis = ragdollParts[ragdollTx];
										}

										break;
									}
								}
							}


							Vector3 direction = (hit.point - transform.position).normalized;
							pelvis.GetComponent<Rigidbody>().velocity = direction * UnityEngine.Random.Range(25, 75);


							clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

							dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;

							guiManager.UpdateTextRemainingEnemies_Wave();


							// Because Destroy is deferred, calling it here rather than before the
							// ragdoll still lets the bone matching above read the live zombie.
							Destroy(hit.collider.transform.root.gameObject);
							guiManager.listCloneEnemy_Wave.Remove(hit.collider.transform.root.gameObject);

							if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
							{
								StartCoroutine(NextRound());
							}

							SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.mosterKill);//Monster Kill

						}
						else
						{
							if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().chaseState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 0;
							}
							else if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().attackState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 1;
							}
						}
					}
					else if (hit.collider.CompareTag("Body_Zombie_4") || hit.collider.CompareTag("Head_Zombie_4"))
					{
						// Type 4 reuses the type 3 ragdoll prefab, but it scales the ragdoll to
						// the zombie root's localScale and pushes the CATRigHub001 bone.
						Transform parentObj = hit.transform.root;
						DamageManagerWave dmgManager = parentObj.root.GetComponent<DamageManagerWave>();
						dmgManager.HP -= dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].zombieDamage * dataManager.survivalGuns[dataManager.currentSurvivalGun - 1].damage;


						GameObject clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

						if (dmgManager.HP <= 0)
						{
							AudioSource.PlayClipAtPoint(SoundManager.Instance.zombieHit, hit.transform.position, 1);
							hit.collider.enabled = false;
							Destroy(hit.collider.transform.root.gameObject);
							guiManager.listCloneEnemy_Wave.Remove(hit.collider.transform.root.gameObject);

							GameObject ragdollObj = Instantiate(ragdoll_Zombie_3, hit.collider.transform.root.transform.position, hit.collider.transform.root.transform.rotation);
							Destroy(ragdollObj, 3);
							// Applied before the bone copy, so the copied world positions fit a
							// ragdoll of the zombie's size.
							ragdollObj.transform.localScale = hit.collider.transform.root.localScale;

							Transform[] ragdollParts = ragdollObj.GetComponentsInChildren<Transform>();
							Transform[] enemyParts = hit.transform.root.GetComponentsInChildren<Transform>();

							for (int ragdollTx = 0; ragdollTx < ragdollParts.Length; ragdollTx++)
							{
								for (int enemyTx = 0; enemyTx < enemyParts.Length; enemyTx++)
								{
									if (enemyParts[enemyTx].name.CompareTo(ragdollParts[ragdollTx].name) == 0)
									{
										ragdollParts[ragdollTx].position = enemyParts[enemyTx].position;
										ragdollParts[ragdollTx].rotation = enemyParts[enemyTx].rotation;

										if (ragdollParts[ragdollTx].name == "CATRigHub001")
										{
											pelvis = ragdollParts[ragdollTx];
										}

										break;
									}
								}
							}


							Vector3 direction = (hit.point - transform.position).normalized;
							pelvis.GetComponent<Rigidbody>().velocity = direction * UnityEngine.Random.Range(25, 75);


							clone = Instantiate(blood[UnityEngine.Random.Range(0, blood.Length)], hit.point, hit.collider.transform.root.transform.rotation);

							dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies -= 1;

							guiManager.UpdateTextRemainingEnemies_Wave();

							if (dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].remainingZombies <= 0)
							{
								StartCoroutine(NextRound());
							}
						}
						else
						{
							if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().chaseState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 0;
							}
							else if (parentObj.GetComponent<EnemyController_W>().currentState_W == parentObj.GetComponent<EnemyController_W>().attackState_W)
							{
								parentObj.GetComponent<EnemyController_W>().prevState = 1;
							}
						}
					}
				}
			}

			// The wait runs on every pass, even when no shot is fired, so the loop polls at the
			// delayFiring interval.
			yield return new WaitForSeconds(delayFiring);
		}

	}

	/// <summary>
	/// Waits 2 seconds, then destroys the given object and drops it from the GUI's ragdoll list.
	/// </summary>
	private IEnumerator CleanRagdollObject(GameObject clone)
	{
		yield return new WaitForSeconds(2);
		Destroy(clone);
		guiManager.listCloneRagdoll_Wave.Remove(clone);

	}
	/// <summary>
	/// A public entry that runs the same round-advance coroutine a final kill starts.
	/// </summary>
	public void NextRoundX()
	{
		StartCoroutine(NextRound());

	}
	/// <summary>
	/// If the round just cleared is the last in listRound, the wave gets score 1000 and ends.
	/// Otherwise a voice clip may play, the round-complete panel shows for 1.5 seconds after a
	/// 1.5-second pause, currentRound rises by one and spawning restarts. For example, with 10
	/// rounds and currentRound 3, the mayhem clip plays and play moves on to round 4.
	/// </summary>
	IEnumerator NextRound()
	{
		Debug.Log("Completed round=" + dataManager.listZombieWave[dataManager.wave - 1].currentRound + "  List of Round=" + dataManager.listZombieWave[dataManager.wave - 1].listRound.Count);

		if (dataManager.listZombieWave[dataManager.wave - 1].currentRound == dataManager.listZombieWave[dataManager.wave - 1].listRound.Count)
		{
			Debug.Log("WaveMode Complete.......");
			dataManager.listZombieWave[dataManager.wave - 1].currentScore = 1000;
			WavemodeComplete();
		}
		else
		{
			// The clips are chosen by the number of the round just cleared. Rounds 2, 3, 5, 7 and
			// 8 have clips, and the others play nothing.
			if (dataManager.listZombieWave[dataManager.wave - 1].currentRound == 2)
			{
				SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.massacre);//Massacre
			}
			else if (dataManager.listZombieWave[dataManager.wave - 1].currentRound == 3)
			{
				SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.mayhem);//Mayhem

			}
			else if (dataManager.listZombieWave[dataManager.wave - 1].currentRound == 7)
			{
				SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.ownage);//ownage

			}
			else if (dataManager.listZombieWave[dataManager.wave - 1].currentRound == 5)
			{
				SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.ramPage);//rampage
			}
			else if (dataManager.listZombieWave[dataManager.wave - 1].currentRound == 8)
			{
				SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.unStoppable);//unstoppable
			}

			yield return new WaitForSeconds(1.5f);
			Debug.Log("------Next Wave-----");
			// The panel reads totalZombies at currentRound - 1 before the increment, so it shows
			// the round that was just finished.
			guiManager.Action_OpenWaveComplete(dataManager.listZombieWave[dataManager.wave - 1].currentRound, dataManager.listZombieWave[dataManager.wave - 1].listRound[dataManager.listZombieWave[dataManager.wave - 1].currentRound - 1].totalZombies);
			yield return new WaitForSeconds(1.5f);
			guiManager.Action_CloseWaveComplete();

			// The increment comes after the panel, so the round screen and the spawner both see
			// the new round number.
			dataManager.listZombieWave[dataManager.wave - 1].currentRound++;


			GUIManager.instance.DisplayRoundScreen(dataManager.listZombieWave[dataManager.wave - 1].currentRound);
			WaveSpawner.instance.Start_SpawnZombieX();

		}
	}

	/// <summary>
	/// Hides the round panel and starts the same spawning call that NextRound makes.
	/// </summary>
	public void HidePanel()
	{
		GUIManager.instance.HidePanelRound();
		WaveSpawner.instance.Start_SpawnZombieX();
	}

	/// <summary>
	/// Sets the wave score from the round reached, then stops firing, leaves Gameplay, tilts the
	/// camera and shows the failed screen 2 seconds later. The ladder runs as follows: round 1 or
	/// lower gives 50, rounds 2 to 3 give 200, 4 to 6 give 400, 7 to 9 give 600, 10 to 12 give 800
	/// and 13 or higher gives 1000. For example, dying in round 5 scores 400.
	/// </summary>
	public void PlayerDeathEffect()
	{
		// isAlive lets the death sequence run once. It is never set back to true here, so
		// later deaths are ignored.
		if (isAlive)
		{
			Debug.Log("==Start Round==" + dataManager.listZombieWave[dataManager.wave - 1].currentRound);
			if (dataManager.listZombieWave[dataManager.wave - 1].currentRound <= 1)
			{
				dataManager.listZombieWave[dataManager.wave - 1].currentScore = 50;
			}
			else 
				if (dataManager.listZombieWave[dataManager.wave - 1].currentRound >= 2 && dataManager.listZombieWave[dataManager.wave - 1].currentRound <= 3)
			{
				dataManager.listZombieWave[dataManager.wave - 1].currentScore = 200;
			}
				else 
					if (dataManager.listZombieWave[dataManager.wave - 1].currentRound >= 4 && dataManager.listZombieWave[dataManager.wave - 1].currentRound <= 6)
			{
				dataManager.listZombieWave[dataManager.wave - 1].currentScore = 400;
			}
				else 
					if (dataManager.listZombieWave[dataManager.wave - 1].currentRound >= 7 && dataManager.listZombieWave[dataManager.wave - 1].currentRound <= 9)
			{
				dataManager.listZombieWave[dataManager.wave - 1].currentScore = 600;
			}
				else 
					if (dataManager.listZombieWave[dataManager.wave - 1].currentRound >= 10 && dataManager.listZombieWave[dataManager.wave - 1].currentRound <= 12)
			{
				dataManager.listZombieWave[dataManager.wave - 1].currentScore = 800;
			}
					else 
						if (dataManager.listZombieWave[dataManager.wave - 1].currentRound >= 13)
			{
				dataManager.listZombieWave[dataManager.wave - 1].currentScore = 1000;
			}

			isAlive = false;

			// Stops the fire loop, the flash, the sound and the gun animation before the game
			// state changes.
			ButtonUp();
			// Leaving Gameplay also keeps ButtonDown, the S key and any surviving fire loop from
			// shooting.
			GameManager.instance.gameState = GameManager.GameState.ObjectiveFailedScreen;
			// Rolls the camera to local z = 90 over 0.8 seconds with ease-in-sine easing.
			iTween.RotateTo(cam.gameObject, iTween.Hash("z", 90, "isLocal", true, "time", 0.8f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeInSine));
			// Runs after currentScore has been set above, so the GUI reads the death score.
			GUIManager.instance.SetWaveScore();

			// Invoke finds the method by its string name, so renaming ShowFailedScreen breaks this
			// call without a compile error.
			Invoke("ShowFailedScreen", 2);

		}

	}

	/// <summary>
	/// Stops spawning and cleans up the GUI before the failed screen opens.
	/// </summary>
	private void ShowFailedScreen()
	{
		WaveSpawner.instance.Stop_SpawnZombieX();
		guiManager.CleanUp();
		guiManager.DisplayObjectiveFailedScreen();
	}

	/// <summary>
	/// Reached from NextRound after currentScore is set to 1000, so SetWaveScore reads the
	/// completion score. It uses the same ObjectiveFailedScreen state as death, which halts firing
	/// input and the fire loop.
	/// </summary>
	void WavemodeComplete()
	{
		ButtonUp();
		GameManager.instance.gameState = GameManager.GameState.ObjectiveFailedScreen;
		GUIManager.instance.SetWaveScore();

		WaveSpawner.instance.Stop_SpawnZombieX();

		guiManager.ShowWavemodeComplete();
		guiManager.CleanUp();

	}
}
