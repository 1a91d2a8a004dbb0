/*
 * Moves the wave enemy toward the target point of the current chapter's spawn point, then hands
 * over to AttackState_W when it touches an object tagged Player. The destination is set only on
 * the first UpdateState, guarded by isTargetSet. Later frames leave the NavMeshAgent walking.
 */
using UnityEngine;

public class ChaseState_W : IEnemyState_W
{
    private EnemyController_W enemyController_W;
    private bool isExecuteOnce;
    public bool isTargetSet;

    public ChaseState_W(EnemyController_W ec)
    {
        enemyController_W = ec;
    }
    public void UpdateState()
    {
        Chase();
    }

    public void ToChaseState()
    {
    }

    public void ToHitState()
    {
       
    }

    public void ToAttackState()
    {
        isExecuteOnce = false;
        enemyController_W.currentState_W = enemyController_W.attackState_W;
    }

    public void Chase()
    {
        if (!isTargetSet)
        {
            isTargetSet = true;
            // chapter is 1-based here: chapter 1 reads sPoints[0].
            enemyController_W.target = WaveSpawner.instance.sPoints[DataManager.instance.chapter- 1].targetPoint;
            enemyController_W.agent.destination = enemyController_W.target.position;
            enemyController_W.animator.SetInteger("AnimState", 0);

            enemyController_W.agent.Resume();

            enemyController_W.instance.transform.LookAt(enemyController_W.target.transform);

        }
       
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && !isExecuteOnce)
        {
            isExecuteOnce = true;
            // Stopping the agent before the switch leaves the enemy where it touched the player.
            enemyController_W.agent.Stop();
            ToAttackState();
        }
        
    }

}
