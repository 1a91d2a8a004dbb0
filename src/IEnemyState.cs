/*
 * State contract: per-frame update plus switches to idle, patrol, crouch, run, shoot.
 */
using UnityEngine;

public interface IEnemyState
{
    void UpdateState();
    void ToIdleState();
    void ToPatrolState();
    void ToCrouchState();
    void ToRunState();
    void ToShootState();
}
