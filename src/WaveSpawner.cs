/*
 * Spawns the current round's enemies for the current wave, one per second, at random spots around
 * the active chapter's spawn points. Start_SpawnZombieX resets the round's remaining count,
 * refreshes the counters, restarts the spawn coroutine and shows the round panel for two seconds.
 * Stop_SpawnZombieX halts spawning. Each clone is added to GUIManager's wave list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpawnPoints
{
    public string name;
    public Transform[] points;
    public Transform targetPoint;
}

public class WaveSpawner : MonoBehaviour
{
    public DataManager dataManager;

    public static WaveSpawner instance;


    [Header("---Bririvan---")]
    public SpawnPoints[] sPoints;
    public int enemyCount = 10;
    public float waitDuration = 1f;

    /// <summary>
    /// Holds the running spawn loop so a restart can stop it first; otherwise two loops would spawn
    /// at once.
    /// </summary>
    public IEnumerator routine;

    int round_num;
    public int deathCount;
    int cloneCount;
    int typeIndex;
    /// <summary>
    /// Last value GetRandomInt returned, shared by all its calls.
    /// </summary>
    int old;

    void Start()
    {
        instance = this;
        dataManager = DataManager.instance;
    }

    public void Start_SpawnZombieX()
    {
        // wave and currentRound are 1-based, hence the -1 indices.
        round_num = dataManager.listZombieWave[dataManager.wave - 1].currentRound;
        

        Debug.Log("Current round====="+ round_num +"  Number of Enemy=="+dataManager.listZombieWave[dataManager.wave - 1].listRound[round_num - 1].totalZombies);

        dataManager.listZombieWave[dataManager.wave - 1].listRound[round_num - 1].remainingZombies = dataManager.listZombieWave[dataManager.wave - 1].listRound[round_num - 1].totalZombies;

        GUIManager.instance.UpdateTextRemainingEnemies_Wave();
        GUIManager.instance.UpdateTextTotalEnemies_Wave();
        if (routine != null)
        {
            StopCoroutine(routine);
        }
        routine = SpawnEnemies();
        StartCoroutine(routine);

        GUIManager.instance.DisplayRoundScreen(round_num);
        Invoke("HidePanel", 2);
    }

    public void Stop_SpawnZombieX()
    {
        if (routine != null)
        {
            StopCoroutine(routine);
        }
    }


    public void HidePanel()
    {
        GUIManager.instance.HidePanelRound();
    }

    IEnumerator SpawnEnemies()
    {
        Debug.Log("SpawnEnemies");
        int total= dataManager.listZombieWave[dataManager.wave - 1].listRound[round_num-1].totalZombies;
        cloneCount = 0;
        while (cloneCount < total)
        {
            int sp = GetRandomInt(0, sPoints[dataManager.chapter - 1].points.Length);

            // x and z fall within 2.5 of the chosen point and y is 0, so a point at x = 10 gives
            // an x between 7.5 and 12.5.
            Vector3 pos = new Vector3(GetRandomFloat((sPoints[dataManager.chapter - 1].points[sp].transform.position.x) - 2.5f, (sPoints[dataManager.chapter - 1].points[sp].transform.position.x) + 2.5f), 0, GetRandomFloat((sPoints[dataManager.chapter - 1].points[sp].transform.position.z) - 2.5f, (sPoints[dataManager.chapter - 1].points[sp].transform.position.z) + 2.5f));

            // The last clone uses type 2, every fourth clone starting from the first uses type 1,
            // and the rest use type 0. With total 5 the types run 1, 0, 0, 0, 2.
            if (cloneCount + 1 == total)
            {
                typeIndex = 2;
            }
            else if (cloneCount % 4 == 0)
            {
                typeIndex = 1;
            }
            else
            {
                typeIndex = 0;
            }
            GameObject cloneEnemy = Instantiate(dataManager.listZombieWave[dataManager.wave - 1].zombieType[typeIndex], pos, Quaternion.identity);
            GUIManager.instance.listCloneEnemy_Wave.Add(cloneEnemy);


            yield return new WaitForSeconds(1);


            cloneCount++;
        }
    }

    float GetRandomFloat(float start, float end)
    {
        return Random.Range(start, end);
    }

    public int GetRandomInt(int start, int end)
    {
        int random = Random.Range(start, end);
        // Re-rolls while the result repeats the previous one, but only when the range holds two or
        // more values, since a single value would recurse forever. For example, range 0 to 3 after
        // a 1 yields 0 or 2.
        if(end - start > 1 && random == old)
        {
            return GetRandomInt(start,end);
        }
        else
        {
            old = random;
            return random;
        }
    }
}
