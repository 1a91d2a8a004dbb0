/*
 * Per-frame attack behaviour for the wave enemy. Each UpdateState sets the attack animation and
 * turns the player's HP into the shared bleed overlay amount. It then either updates the HP slider
 * or runs the player's death effect once, and keeps the enemy facing its target. All its
 * transition methods are empty, so nothing here leaves the state.
 */
using UnityEngine;
using UnityEngine.UI;


public class AttackState_W : IEnemyState_W
{
    private EnemyController_W enemyController_W;
    private bool isExecuteOnce;


    public AttackState_W(EnemyController_W ec)
    {
        enemyController_W = ec;
    }
    public void UpdateState()
    {

        Attack();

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

    public void Attack()
    {
        enemyController_W.animator.SetInteger("AnimState", 1);

        // Full HP gives 0 and HP 40 gives 0.6. The clamp below lifts 0 to 0.05.
        BleedBehavior.BloodAmount = 1 - (PlayerController.instance.HP_Player_W / 100);

        // Light damage is still made visible: HP 90 gives 0.1, which is raised to 0.2.
        if (BleedBehavior.BloodAmount < 0.2f && BleedBehavior.BloodAmount > 0.01f)
            BleedBehavior.BloodAmount = 0.2f;

        BleedBehavior.BloodAmount = Mathf.Clamp(BleedBehavior.BloodAmount, 0.05f, 0.7f);


        if (PlayerController.instance.HP_Player_W <= 0)
        {
            // isExecuteOnce is never cleared in this class, so the death effect runs at most once
            // for each AttackState_W instance.
            if (!isExecuteOnce)
            {
                isExecuteOnce = true;
                PlayerController.instance.PlayerDeathEffect();
            }
        }
        else
            GUIManager.instance.sliderHP.GetComponent<Slider>().value = PlayerController.instance.HP_Player_W / 100;


        enemyController_W.instance.transform.LookAt(enemyController_W.target.transform);
    }

    public void OnTriggerEnter(Collider other)
    {

    }

}
