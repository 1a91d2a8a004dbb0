using UnityEngine;

/// <summary>
/// Sits on a helicopter's root: its rotor sound plays while it flies, and a shot at one of its parts brings it down.
/// </summary>
public class HelicopterBehaviour : MonoBehaviour
{
    public GameObject explosionEffect;
    public bool isDestroyed;

    void Start()
    {
        SoundManager.Instance.Play_Helicopter();
    }

    public void HelicopterDestroy(GameObject hitPart)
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

    void OnDestroy()
    {
        // Stops the rotor loop whether the helicopter is shot down or goes with its level.
        SoundManager.Instance.Stop_Helicopter();
    }
}
