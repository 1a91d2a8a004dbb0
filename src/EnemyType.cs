using UnityEngine;

/// <summary>
/// Unity stores enums by number, so reordering or inserting changes saved choices.
/// </summary>
public enum EnemyType
{
    //close range
    Gasmask,
    Rebelboy,
    Swatlover,
    Skullhead,
    Actionjunkie,
    //Medium range
    Oaklays,
    Stylone,
    //Long range
    Sniper,
    SniperWhite,
    //SWAT
    Rookie,
    Merc,
    RPG,
    captain,
    Arctic,
    DeltaForce,
    GreenArmy,
    Impostor,
    Military,
    North,
    Red,
    Swat

}
