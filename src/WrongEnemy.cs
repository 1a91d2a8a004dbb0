using UnityEngine;

/// <summary>
/// Killing this enemy reports a wrong kill when the object is disabled.
/// </summary>
public class WrongEnemy : MonoBehaviour
{

    void Start()
    {
        DataManager.instance.isGameOver = false;
    }

    void Update()
    {

    }

    private void OnDisable()
    {
        // This also fires when the scene unloads or the object is turned off for any other reason.
        DataManager.instance.WrongEnemyKilled();
    }
}
