using UnityEngine;

/// <summary>
/// Killing this enemy reports a wrong kill when the object is destroyed.
/// </summary>
public class WrongEnemy : MonoBehaviour
{
    bool isQuitting;

    void Start()
    {
        DataManager.instance.isGameOver = false;
    }

    void Update()
    {

    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    private void OnDestroy()
    {
        // Turning the object off is no kill, and neither is quitting; a level torn down after the
        // mission ended is passed over by WrongEnemyKilled's isGameOver.
        if (!isQuitting)
            DataManager.instance.WrongEnemyKilled();
    }
}
