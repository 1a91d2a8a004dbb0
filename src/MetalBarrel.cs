using UnityEngine;

/// <summary>
/// An explosive barrel: when it blasts, its effect shows where it stood, the barrel goes and the blast sound plays.
/// </summary>
public class MetalBarrel : MonoBehaviour
{
    public GameObject explosionEffect;
    public float effectLifeTime = 3f;

    public void Blast()
    {
        if (explosionEffect != null)
        {
            GameObject effect = Instantiate(explosionEffect, transform.position, transform.rotation);
            effect.SetActive(true);
            Destroy(effect, effectLifeTime);
        }

        SoundManager.Instance.Play_Blast();
        Destroy(gameObject);
    }
}
