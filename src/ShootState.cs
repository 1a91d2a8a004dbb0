/*
 * Shooting phase of the soldier's alert cycle. On entry it plays the shoot animation, stops the
 * agent, starts the controller's shooting coroutine and the fire sound, and shows the muzzle
 * flash. It then faces targetDir. After shootTimer seconds it stops the coroutine and sound and
 * returns to CrouchState, whose alternation next sends the soldier running.
 */
using UnityEngine;

public class ShootState : IEnemyState
{
    private EnemyController enemyController;
    private bool isExecuteOnce;
    private bool isSingletime;

    float timer;
    public bool canShoot = false;

    public ShootState(EnemyController ec)
    {
        enemyController = ec;

    }

    public void UpdateState()
    {

        // The flash is shown every frame in this state; CrouchState and RunState hide it every
        // frame.
        enemyController.muzzleFlash.gameObject.SetActive(true);

        if (!isExecuteOnce)
        {
            isExecuteOnce = true;
            enemyController.animator.SetInteger("AnimState", 3);

            enemyController.agent.Stop();

            //** Shoot using ray cast

            canShoot = true;
            enemyController.canShootX = canShoot;
            enemyController.StartShootingX();

            enemyController.muzzleFlash.SetActive(true);
            SoundManager.Instance.StartEnemyFire();

            

        }

        // With shootTimer 5, the state is left on the first frame where timer reaches 5 s;
        // ToCrouchState resets it for the next visit.
        timer += Time.deltaTime;

        enemyController.transform.rotation = Quaternion.LookRotation(enemyController.targetDir);

        if(timer >= enemyController.shootTimer)
        {
            canShoot = false;
            enemyController.canShootX = canShoot;
            enemyController.StopShootingX();
            enemyController.muzzleFlash.SetActive(true);
            ToCrouchState();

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
        timer = 0f;
        isExecuteOnce = false;
        enemyController.currentState = enemyController.crouchState;
    }

    public void ToRunState()
    {
    }

    public void ToShootState()
    {
    }

    public void Shoot()
    {
    }


}
