using UnityEngine;

/// <summary>
/// Sits on a rocket launcher's root: a shot at one of its parts blows the launcher up.
/// </summary>
public class RocketManager : MonoBehaviour
{
    public GameObject explosionEffect;
    public bool isDestroyed;

    public void DestroyRocketLauncher(GameObject hitPart)
    {
        if (isDestroyed)
        {
            return;
        }
        isDestroyed = true;

        if (explosionEffect != null)
        {
            Instantiate(explosionEffect, hitPart.transform.position, Quaternion.identity).SetActive(true);
        }

        SoundManager.Instance.Play_Blast();
        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.enemyStructureDestroyed);
        Destroy(gameObject);
    }
}
