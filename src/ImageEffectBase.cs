using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("")] // don't display in the add component menu
public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	private Material m_Material;

	// Called when start
	protected virtual void Start()
	{
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	/// <summary>
	/// Built lazily from shader. HideAndDontSave keeps it out of the scene, so OnDisable must
	/// destroy it.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	protected virtual void OnDisable() {
		if (m_Material) {
			// DestroyImmediate also works in edit mode. The getter rebuilds the material on next
			// use.
			DestroyImmediate(m_Material);
		}
	}
}
