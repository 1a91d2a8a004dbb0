/*
 * Holds HP, headshot damage and body damage as inspector fields; its Unity callbacks are empty.
 */
using UnityEngine;

public class DamageManagerWave : MonoBehaviour
{
    //Headshot : 50 damage
    //body : 30 damage

    public float HP = 100;
    public float headshotDamage=50;
    public float bodyDamage=30;

    void Start()
    {

    }

    void Update()
    {
    }

    
}
