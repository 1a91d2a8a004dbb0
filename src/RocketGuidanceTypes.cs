/*
 * Two rocket guidance choices: the Balistic and Homing options.
 */
using UnityEngine;
using P3D;
using XPostProcessing;
using BELDAFEN.TimeX;
using BELDAFEN.Animation;

public enum RocketGuidanceTypes
{
    Balistic,
    Homing
}
