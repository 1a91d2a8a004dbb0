/*
 * Drives a soldier enemy through idle, patrol, run, crouch and shoot states, all built in Awake.
 * The states share this component's agent, animator, muzzle flash and targetDir. Update forwards
 * each frame to currentState, and the states switch by assigning that field. AlertAllEnemies moves
 * the soldier into the crouch, run and shoot cycle. ShootState starts and stops the StartShooting
 * coroutine, which raycasts at the player and lowers the current objective's HP; when HP reaches
 * zero it plays the failed sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class EnemyController : MonoBehaviour
{

    public bool isStart_Idle;
    public bool isAlert;
    public bool canShootX;

    public Transform[] patrol_WayPoints;
    public Transform[] alert_WayPoints;

    public GameObject muzzleFlash;

    public int target_PatrolPoint;
    public int target_AlertPoint;

    public IdleState idleState;
    public PatrolState patrolState;
    public CrouchState crouchState;
    public RunState runState;
    public ShootState shootState;

    /// <summary>
    /// Null until Start runs, and Update calls into it without a check.
    /// </summary>
    public IEnemyState currentState;

    /// <summary>
    /// Overwritten in every Awake, so with several soldiers it points at the last one awakened.
    /// </summary>
    public static EnemyController instance;

    public Animator animator;
    public NavMeshAgent agent;

    public GameObject player;

    public Vector3 targetDir;

    /// <summary>
    /// Seconds spent crouching and shooting; CrouchState and ShootState compare their float timers
    /// against these.
    /// </summary>
    public int crouchTimer = 2;
    public int shootTimer = 5;

    Ray ray;
    RaycastHit hit;

    IEnumerator routine_Shooting;

    void Awake()
    {
        instance = this;
        idleState = new IdleState(this);
        patrolState = new PatrolState(this);
        crouchState = new CrouchState(this);
        runState = new RunState(this);
        shootState = new ShootState(this);
        
        animator = GetComponent<Animator>();

        agent = GetComponent<NavMeshAgent>();

        // muzzleFlash must be assigned in the inspector, because it is used here before any state
        // runs.
        muzzleFlash.SetActive(false);
    }

  
    void Start()
    {
        if (!isStart_Idle)
            currentState = patrolState;
        else
            currentState = idleState;
         // clonePlayer must already exist at Start, since its position is read on the next line.
         player = GUIManager.instance.clonePlayer;

        // Crouch and shoot turn to face this vector, kept level: player (10,0,5) and soldier
        // (0,1,0) give (10,0,5).
        targetDir = player.transform.position - transform.position;

        targetDir = new Vector3(targetDir.x, 0, targetDir.z);


    }

    
    void Update()
    {
        currentState.UpdateState();

        if(Input.GetKeyUp(KeyCode.Space))
        {
        }
    }

    void PrintABC(int x)
    {
        Debug.Log("Inside PrintABC");
    }

    /// <summary>
    /// Only the first call acts. isAlert is never cleared here, so later calls leave the current
    /// state alone.
    /// </summary>
    public void AlertAllEnemies()
    {
        if(!isAlert)
        {
            isAlert = true;
            // The agent is stopped so the crouch begins in place; CrouchState also stops it on
            // entry.
            currentState = crouchState;
            agent.Stop();
        }
    }

    /// <summary>
    /// Keeping the handle lets a new call cancel the running burst first, so at most one
    /// StartShooting runs per soldier.
    /// </summary>
    public void StartShootingX()
    {
        if (routine_Shooting != null)
            StopCoroutine(routine_Shooting);
        routine_Shooting = StartShooting();
        StartCoroutine(routine_Shooting);
     
    }

    public void StopShootingX()
    {
        if (routine_Shooting != null)
            StopCoroutine(routine_Shooting);

        SoundManager.Instance.StopEnemyFire();
       

    }

    /// <summary>
    /// After a half-second delay, it fires only if the soldier is still in shootState and the
    /// player clone exists. Each pass shoots one ray, waits enemyFireRate, then subtracts one
    /// frame's deltaTime from t. At 60 fps (about 0.0167 s per frame), t=2 lasts about 120 passes
    /// unless StopShootingX cancels it first.
    /// </summary>
    IEnumerator StartShooting()
    {
        yield return new WaitForSeconds(0.5f);

        if(currentState == shootState && GUIManager.instance.clonePlayer)
        {
            float t = 2;

            while(t > 0)
            {

                targetDir = player.transform.position - transform.position;
                // This normalised direction replaces the level one from Start, so crouch and shoot
                // now face the player including any height difference.
                targetDir = targetDir.normalized;


                // The ray starts two units above the pivot. Only a first hit tagged Player counts,
                // so anything in between absorbs the shot; a player already down takes no more.
                if (Physics.Raycast(transform.position + Vector3.up * 2, targetDir, out hit))
                {
                    if (hit.collider.CompareTag("Player") && DataManager.instance.listObjective[DataManager.instance.objective-1].HP > 0)
                    {

                        BleedBehavior.BloodAmount = 0.5f;


                        // objective is 1-based, so objective 1 is listObjective[0]. The slider
                        // shows HP/100, so HP 70 displays 0.7.
                        DataManager.instance.listObjective[DataManager.instance.objective-1].HP -= DataManager.instance.listObjective[DataManager.instance.objective-1].playerDamage;

                        GUIManager.instance.sliderHP.GetComponent<Slider>().value = DataManager.instance.listObjective[DataManager.instance.objective-1].HP / 100;

                        if (DataManager.instance.listObjective[DataManager.instance.objective-1].HP <= 0)
                        {
                            // Walks every child transform of the player clone and hides any with
                            // one of four names. GetComponentsInChildren is called again on each
                            // access.
                            for (int i = 0; i < GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>().Length; i++)
                            {
                                if (GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.name == "AS50_AS-369")
                                {
                                    GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.SetActive(false);
                                }
                                else if (GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.name == "M200_J49")
                                {
                                    GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.SetActive(false);
                                }
                                else if (GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.name == "M24_AV.90")
                                {
                                    GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.SetActive(false);
                                }
                                else if (GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.name == "SVD_NSF")
                                {
                                    GUIManager.instance.clonePlayer.transform.GetComponentsInChildren<Transform>()[i].gameObject.SetActive(false);
                                }

                            }
                            BleedBehavior.BloodAmount = 0.8f;
                            // Disabling touch input and auto fade-out keeps the 0.8 overlay while
                            // the camera moves and turns to death_Point over 1 s.
                            GUIManager.instance.clonePlayer.GetComponentInChildren<TouchInput>().enabled = false;
                            GUIManager.instance.clonePlayer.GetComponentInChildren<BleedBehavior>().autoFadeOut = false;
                            iTween.RotateTo(GUIManager.instance.targetCamera.gameObject, GUIManager.instance.death_Point.transform.eulerAngles, 1);
                            iTween.MoveTo(GUIManager.instance.targetCamera.gameObject, GUIManager.instance.death_Point.transform.position, 1);
                            // Invoked by name, so renaming ShowFailedScreen stops the failed
                            // screen from appearing.
                            Invoke("ShowFailedScreen", 2);
                            Debug.Log("FAILED !!!!");
                            GUIManager.instance.UpdateTextTotalCoinsObjectiveX_LevelFailed();
                        }
                    }

                }

                yield return new WaitForSeconds(DataManager.instance.listObjective[DataManager.instance.objective-1].enemyFireRate);

                t -= Time.deltaTime;
            }

        }

        yield return 0;
    }

    void ShowFailedScreen()
    {
        GUIManager.instance.CleanUp();
        GUIManager.instance.DisplayObjectiveFailedScreen();
    }


    /// <summary>
    /// Stops the enemy fire sound so it does not go on after the soldier is destroyed.
    /// </summary>
    void OnDestroy()
    {
        SoundManager.Instance.StopEnemyFire();
    }
}
