/*
 * Holds one static AS_Environment reference, reachable anywhere without an instance.
 */
using UnityEngine;

public static class AS_SniperKit{

	public static AS_Environment Environment;
}
