using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public Transform target;
    Animator anim;
    UnityEngine.AI.NavMeshAgent agent;
    public static FollowTarget instance;
    bool isExecuteOnce;
    public float attackDistance = 5f;
    // Use this for initialization
    void Start()
    {
        // Each zombie overwrites instance, so it points at the last one started.
        instance = this;

        anim = GetComponent<Animator>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Every zombie walks to the one scene object with this exact name; if that object is
        // missing, Find returns null and this line throws.
        target = GameObject.Find("target_point_zombie_wave_1").transform;
        agent.destination = target.position;
        
    }

    void Update()
    {
        // remainingDistance reads 0 until the path is worked out, so it counts only once the path
        // is no longer pending. isExecuteOnce makes the attack start only once.
        if (!agent.pathPending && agent.remainingDistance < attackDistance && !isExecuteOnce)
        {
            isExecuteOnce = true;
            agent.Stop();
            anim.SetInteger("AnimState", 1);
        }
        else
        {
            // While walking, and after the attack starts, the zombie keeps facing the target.
            transform.LookAt(target.transform.position);
        }       
    }
}
