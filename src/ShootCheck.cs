/*
 * Holds a public canShoot flag, false by default; Start and Update have empty bodies.
 */
using UnityEngine;

public class ShootCheck : MonoBehaviour {

	public bool canShoot = false;
	
	void Start () {
	}
	
	void Update () {
	}

}
