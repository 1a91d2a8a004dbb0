/*
 * Two turret firing modes: SingleFire and VolleyFire.
 */
using UnityEngine;

public enum RocketTurretModes
{
	SingleFire,
	VolleyFire
}
