using UnityEngine;

[System.Serializable]
public class SurfaceImpact
{
    public string surfaceTag;
    public GameObject impactEffect;
}

/// <summary>
/// Shows the impact effect of a shot that hits a surface, turned towards the player.
/// </summary>
public class ImpactManager : MonoBehaviour
{
    public static ImpactManager Instance;

    public SurfaceImpact[] surfaceImpacts;
    /// <summary>
    /// Used for a surface tag that has no entry of its own.
    /// </summary>
    public GameObject defaultImpact;
    public float impactLifeTime = 2f;

    void Awake()
    {
        Instance = this;
    }

    public void InstantiateImpact(string surfaceTag, Vector3 point, Vector3 playerPos)
    {
        GameObject prefab = defaultImpact;
        for (int i = 0; i < surfaceImpacts.Length; i++)
        {
            if (surfaceImpacts[i].surfaceTag == surfaceTag)
            {
                prefab = surfaceImpacts[i].impactEffect;
                break;
            }
        }

        if (prefab == null)
        {
            return;
        }

        GameObject impact = Instantiate(prefab, point, Quaternion.LookRotation(playerPos - point));
        impact.SetActive(true);
        Destroy(impact, impactLifeTime);
    }
}
