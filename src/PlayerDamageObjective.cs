/*
 * Damages the player at scripted moments of an objective's countdown. On its first Update, if the
 * current objective allows hits, it starts MakeDamage. MakeDamage picks up to two trigger seconds
 * from DataManager's remaining time. On a frame where the whole-second time matches one, it shakes
 * the camera, shows blood and takes 30 to 69 HP, with a one-second cooldown. HP at or below zero
 * sets the failed game state and shows the failed screen two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDamageObjective : MonoBehaviour
{
    public Transform lookTo;
    public Transform destPoint;

    public IEnumerator routine_playerDamage;
    public IEnumerator routine_firing;
    bool isExecuteOnce = false;
    bool isHitCoolingDown = false;

    /// <summary>
    /// Set in Start, so it is null for anything that reads it during Awake.
    /// </summary>
    public static PlayerDamageObjective instance;

    /// <summary>
    /// Both stay -1 until MakeDamage picks values for them.
    /// </summary>
    float attack_1 = -1;
    float attack_2 = -1;
 

    void Start()
    {
        instance = this;

        isExecuteOnce = false;
        isHitCoolingDown = false;
    }

    /// <summary>
    /// Picks two trigger seconds from the remaining time t. With t=100 (t/2=50), attack_1 falls in
    /// 30..34 and attack_2 in 10..19, since the int Range upper bound is exclusive. If t/2 is 10 or
    /// less, neither is set and no hit comes.
    /// </summary>
    IEnumerator MakeDamage()
    {
        if (DataManager.instance.t/2 > 40)
        {

            attack_1 = UnityEngine.Random.Range(30, 35);
            attack_2 = UnityEngine.Random.Range(10, 20);

        }
        else if (DataManager.instance.t / 2 > 15 && DataManager.instance.t / 2 <= 40)
        {
            attack_1 = UnityEngine.Random.Range(20, 28);
            attack_2 = UnityEngine.Random.Range(2, 10);
        }
        else if (DataManager.instance.t / 2 > 10 && DataManager.instance.t / 2 <= 15)
        {
            attack_1 = UnityEngine.Random.Range(13, 22);
            attack_2 = UnityEngine.Random.Range(2, 10);
        }
       


        float t = DataManager.instance.t;

        while(t >=0)
        {
            
            // t is re-read each frame and truncated, so 33.7 becomes 33 and matches attack_1=33
            // for about a second of frames. The deltaTime subtraction below is overwritten on the
            // next pass, so the loop ends only once this reading drops below 0.
            t = (int)DataManager.instance.t;

            if (t == attack_1 || t == attack_2)
            {
                // Without the flag every frame of the matching second would hit; ResetFlag clears
                // it one second later.
                if (!isHitCoolingDown)
                {
                    isHitCoolingDown = true;
                    Debug.Log("Damaged !");
                    BleedBehavior.BloodAmount = 0.5f;
                    iTween.ShakeRotation(GUIManager.instance.targetCamera.gameObject, iTween.Hash("amount", new Vector3(1f, 1f, 0f), "isLocal", true, "time", 0.5f));
                    Invoke("ResetFlag", 1);

                    // The int Range upper bound is exclusive, so 30 to 69 HP is removed.
                    DataManager.instance.listObjective[DataManager.instance.objective - 1].HP -= UnityEngine.Random.Range(30, 70);

                    GUIManager.instance.sliderHP.GetComponent<Slider>().value = DataManager.instance.listObjective[DataManager.instance.objective - 1].HP / 100;

                    if (DataManager.instance.listObjective[DataManager.instance.objective-1].HP <= 0)
                    {
                        Debug.Log("FAILED !!!!");

                        PlayerDeathEffect();
                    }


                }
            }

            yield return 0;

            t -= Time.deltaTime;
        }

    }

    
    

    void PlayerDeathEffect()
    {
        BleedBehavior.BloodAmount = 0.7f;
        GameManager.instance.gameState = GameManager.GameState.ObjectiveFailedScreen;
        // Turns this object toward lookTo while the failed screen is pending.
        iTween.LookUpdate(gameObject, lookTo.transform.position, 2);
        Invoke("ShowFailedScreen", 2);
    }

    void ShowFailedScreen()
    {
        GUIManager.instance.CleanUp();
        GUIManager.instance.DisplayObjectiveFailedScreen();
    }

    void ResetFlag()
    {
        isHitCoolingDown = false;
    }

    public IEnumerator Firing()
    {
        // Loops with 2-second waits and changes no other state.
        float t = DataManager.instance.t;

        while (t >= 0)
        {

            yield return new WaitForSeconds(2);

            t -= Time.deltaTime;
        }
    }
    
 
    void Update()
    {
        // Setup runs on the first Update only; objective is 1-based, so objective 1 reads
        // listObjective[0].
        if (!isExecuteOnce)
        {
            isExecuteOnce = true;

            if (routine_playerDamage != null)
                StopCoroutine(routine_playerDamage);

            if (DataManager.instance.listObjective[DataManager.instance.objective-1].canPlayerHit)
            {
                routine_playerDamage = MakeDamage();

                StartCoroutine(routine_playerDamage);
            }
            
        }
    }


   
}
