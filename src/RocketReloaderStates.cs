/*
 * Four reloader states: StartLoading, Loading, FinishedLoading, and InActive.
 */
using UnityEngine;
using BELDAFEN.TimeX;

public enum RocketReloaderStates
{
	StartLoading,
	Loading,
	FinishedLoading,
	InActive
}
