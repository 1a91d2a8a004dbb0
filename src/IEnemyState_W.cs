/*
 * State contract: per-frame update, chase, hit and attack switches, trigger-collider handling.
 */
using UnityEngine;

public interface IEnemyState_W
{

    void UpdateState();
    void ToChaseState();
    void ToHitState();
    void ToAttackState();
    void OnTriggerEnter(Collider other);
}
