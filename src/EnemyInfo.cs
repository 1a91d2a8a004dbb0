using UnityEngine;

/// <summary>
/// Sits on an enemy's root and tells which enemy it is, so a kill can spawn the matching ragdoll.
/// </summary>
public class EnemyInfo : MonoBehaviour
{
    public EnemyType type;
}
