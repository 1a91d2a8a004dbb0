/*
 * Crouch phase of the soldier's alert cycle. On entry it hides the muzzle flash, plays the crouch
 * animation and stops the agent, then faces targetDir until crouchTimer seconds pass. Each entry
 * flips isShooting, which starts as true. So the first crouch leads to RunState, the next to
 * ShootState, and they alternate from then on.
 */
using UnityEngine;

public class CrouchState : IEnemyState
{
    float timer;
    private EnemyController enemyController;
    private bool isExecuteOnce;
    private bool isShooting = true;

    public CrouchState(EnemyController ec)
    {
        enemyController = ec;
       
    }
    public void UpdateState()
    {
        enemyController.muzzleFlash.gameObject.SetActive(false);
        if (!isExecuteOnce)
        {
            isExecuteOnce = true;
            isShooting = !isShooting;
            enemyController.muzzleFlash.SetActive(false);

            enemyController.animator.SetInteger("AnimState", 2);

            enemyController.agent.Stop();
           
        }

        // Both exit methods reset timer and isExecuteOnce, so each visit counts from zero. With
        // crouchTimer 2, the state is left on the first frame at or past 2 s.
        timer += Time.deltaTime;

        enemyController.transform.rotation = Quaternion.LookRotation(enemyController.targetDir);

        if(timer >= enemyController.crouchTimer)
        {
            if(isShooting)
            {
                ToShootState();
            }
            else
            {
                ToRunState();
            }
        }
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
        timer = 0f;
        isExecuteOnce = false;
        enemyController.currentState = enemyController.runState;
    }

    public void ToShootState()
    {
        timer = 0f;
        isExecuteOnce = false;
        enemyController.currentState = enemyController.shootState;
    }
}
