using UnityEngine;

/// <summary>
/// Makes the ragdoll that replaces a killed enemy.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Instance;

    /// <summary>
    /// One ragdoll prefab for each EnemyType, in the enum's order.
    /// </summary>
    public GameObject[] ragdolls;

    void Awake()
    {
        Instance = this;
    }

    public GameObject EnemyInstantiate(EnemyType type)
    {
        return Instantiate(ragdolls[(int)type]);
    }
}
