/*
 * Stretches this object's x position once in Awake by screen aspect relative to 1.5; at 16:9, x =
 * 3 becomes about 3.56.
 */
using UnityEngine;

public class RepositionORTH : MonoBehaviour 
{
	private float defaultAspectRatio = 1.5f;
	// Use this for initialization
	void Awake () 
	{
		float currentAspectRatio = (float)Screen.width / Screen.height;
		Vector3 pos = this.transform.position;
		pos.x = pos.x * currentAspectRatio/defaultAspectRatio;
		this.transform.position = pos;
	}
}
