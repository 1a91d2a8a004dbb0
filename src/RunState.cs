/*
 * Runs the soldier to the current alert waypoint at speed 8, with the run animation and the muzzle
 * flash hidden. Within 0.2 units of the waypoint it switches to crouch. It then advances
 * target_AlertPoint cyclically so the next run heads for the following point.
 */
using UnityEngine;

public class RunState : IEnemyState
{
    private EnemyController enemyController;
    private bool isExecuteOnce;

    public RunState(EnemyController ec)
    {
        enemyController = ec;

    }
    public void UpdateState()
    {
        Run();
    }

    public void ToIdleState()
    {
    }

    public void ToPatrolState()
    {
    }

    public void ToCrouchState()
    {
        enemyController.currentState = enemyController.crouchState;
        isExecuteOnce = false;
    }

    public void ToRunState()
    {
    }

    public void ToShootState()
    {
    }


    public void Run()
    {

        enemyController.muzzleFlash.gameObject.SetActive(false);

        enemyController.agent.destination = enemyController.alert_WayPoints[enemyController.target_AlertPoint].position;
        enemyController.agent.Resume();

       

        if (!isExecuteOnce)
        {
            isExecuteOnce = true;
            enemyController.muzzleFlash.SetActive(false);
            enemyController.animator.SetInteger("AnimState", 1);
            enemyController.agent.speed = 8;
        }

        // Straight-line distance is used rather than the agent's stoppingDistance, so the agent
        // must get within 0.2 units of the waypoint.
        if(Vector3.Distance(enemyController.transform.position, enemyController.alert_WayPoints[enemyController.target_AlertPoint].position) <= 0.2f)
        {
            ToCrouchState();
            // The index still advances in this same call after the switch; with 2 points it
            // alternates 0, 1, 0.
            enemyController.target_AlertPoint = (enemyController.target_AlertPoint + 1) % enemyController.alert_WayPoints.Length;
        }
        



    }

}
