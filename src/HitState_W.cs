/*
 * Hit reaction for the wave enemy. On its first UpdateState it plays the hit animation and stops
 * the agent, and does nothing after that. Its transitions and trigger handler are empty.
 */
using UnityEngine;

public class HitState_W : IEnemyState_W
{
    private EnemyController_W enemyController_W;
    public bool isExecuteOnce;

    public HitState_W(EnemyController_W ec )
    {
        enemyController_W = ec;
    }
    public void UpdateState()
    {
        Hit();
    }

    public void ToChaseState()
    {
    }

    public void ToHitState()
    {
    }

    public void ToAttackState()
    {
    }

    public void Hit()
    {
        if (!isExecuteOnce)
        {
            isExecuteOnce = true;
            enemyController_W.animator.SetInteger("AnimState", 2);
            enemyController_W.agent.Stop();
        }

    }

    public void OnTriggerEnter(Collider other)
    {
      
    }

}
