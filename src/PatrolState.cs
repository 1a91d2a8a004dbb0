/*
 * Walks the soldier around patrol_WayPoints in a loop. Each UpdateState starts the walk animation
 * once and sets the current waypoint as the agent's destination. It advances the index once the
 * agent has arrived.
 */
using UnityEngine;

public class PatrolState : IEnemyState
{
    private EnemyController enemyController;
    private bool isExecuteOnce;

 
   
    public PatrolState(EnemyController ec)
    {
        enemyController = ec;

    }
   
    public void UpdateState()
    {
        Walk();

    }

    public void ToIdleState()
    {
    }

    public void ToPatrolState()
    {
    }

    public void ToCrouchState()
    {
    }

    public void ToRunState()
    {
        enemyController.currentState = enemyController.runState;
    }

    public void ToShootState()
    {
    }

    public void Walk()
    {
        if (!isExecuteOnce)
        {
            isExecuteOnce = true;
            enemyController.animator.SetInteger("AnimState", 4);
        }

        enemyController.agent.destination = enemyController.patrol_WayPoints[enemyController.target_PatrolPoint].position;
        enemyController.agent.Resume();

        // Checking pathPending stops the index from advancing on a new path whose remaining
        // distance is not yet computed.
        if (enemyController.agent.remainingDistance <= enemyController.agent.stoppingDistance && !enemyController.agent.pathPending)
        {
            // The index wraps around: with 3 waypoints it goes 0, 1, 2, 0.
            enemyController.target_PatrolPoint = (enemyController.target_PatrolPoint + 1) % enemyController.patrol_WayPoints.Length;
        }

    }

}
