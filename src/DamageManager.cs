using UnityEngine;

public class DamageManager : MonoBehaviour {

	/// <summary>
	/// Hit points of this target, starting at 100.
	/// </summary>
	public float HP = 100f;

	// Use this for initialization
	void Start () {
		
	}
}
