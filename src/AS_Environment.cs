using UnityEngine;

/// <summary>
/// The sniper kit's environment settings of a level; AS_SniperKit.Environment holds the current one.
/// </summary>
public class AS_Environment : MonoBehaviour
{
}
