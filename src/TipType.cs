using UnityEngine;

/// <summary>
/// Which tip an objective shows; the value is the tip's index in TipPanel's arrays, so keep the order.
/// </summary>
public enum TipType
{
    normal,
    l2,
    l3,
    l4,
    l5,
    l6,
    l7,
    l8,
    l9,
    l10,
    l11,
    l12,
    l13,
    l14,
    l15,
    l16,
    l17,
    l18
}
