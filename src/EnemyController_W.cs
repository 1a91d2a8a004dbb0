/*
 * Wave-mode enemy controller. Awake builds the chase, hit and attack states around this component,
 * and Start schedules StartChase for one second later. StartChase sets the chapter's target point
 * as the agent's destination. After that, Update and OnTriggerEnter are forwarded to
 * currentState_W. AttackFinish lowers the player's HP by playerDamage on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;


public class EnemyController_W : MonoBehaviour
{
    public Transform target;

    public ChaseState_W chaseState_W;
    public HitState_W hitState_W;
    public AttackState_W attackState_W;
    public int prevState;

    public IEnemyState_W currentState_W;

    /// <summary>
    /// A per-object field set to this in Awake; the states reach the transform through it.
    /// </summary>
    public EnemyController_W instance;

    public Animator animator;
    public NavMeshAgent agent;

    public float attackDistance = 3;
    public float HP = 100;
    public float playerDamage = 2;

    bool isChaseStarted = false;

    void Awake()
    {
        instance = this;
        chaseState_W = new ChaseState_W(this);
        hitState_W = new HitState_W(this);
        attackState_W = new AttackState_W(this);

        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
    }

    void StartChase()
    {
        target = WaveSpawner.instance.sPoints[DataManager.instance.chapter-1].targetPoint;
        agent.destination = target.position;
        animator.SetInteger("AnimState", 0);
        currentState_W = chaseState_W;
        isChaseStarted = true;
    }

   
    void Start()
    {
        // The state machine starts after 1 s; until StartChase runs, Update skips the state via
        // isChaseStarted.
        Invoke("StartChase", 1);
     
    }

   
    void Update()
    {
        if(isChaseStarted)
        currentState_W.UpdateState();

        // Pressing A forces the chase state from any state.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log("Chase State....");
            currentState_W = chaseState_W;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Like Update, this waits for StartChase to set the state up.
        if(isChaseStarted)
        currentState_W.OnTriggerEnter(other);
    }

    void AttackFinish(int i)
    {
        // Only negative HP stops further damage. With HP 2 and damage 2, one call leaves 0 and the
        // next leaves -2.
        if (PlayerController.instance.HP_Player_W < 0)
            return;

        Debug.Log("AttackFinish....///");
        PlayerController.instance.HP_Player_W -= playerDamage;
    }

}
