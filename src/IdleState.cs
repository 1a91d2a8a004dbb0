/*
 * Idle state for the soldier. UpdateState does nothing, and the only transition that acts,
 * ToRunState, points the controller at runState.
 */
using UnityEngine;

public class IdleState : IEnemyState
{
    private EnemyController enemyController;
    private bool isExecuteOnce;

    public IdleState(EnemyController ec)
    {
        enemyController = ec;
    }
    public void UpdateState()
    {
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

    public void Idle()
    {
    }

}
