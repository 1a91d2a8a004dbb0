/*
 * Keeps one instance alive across scene loads and holds the current screen state. CheckWin shows
 * the objective-completed screen two seconds after the current objective runs out of enemies.
 * AlarmEnemyAction needs two flagged calls to set isAlarmEnemyKilled, and an unflagged call before
 * then ends the game once.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public enum GameState
    {
        HomeScreen,
        ObjectiveSelectionScreen,
        Gameplay,
        PauseScreen,
        ObjectiveCompletedScreen,
        ObjectiveFailedScreen,
        GunScreen,
        UpgradeScreen,
        GunUpgradeScreen_1,
        GunUpgradeScreen_2,
        ShopScreen
    }
    public GameState gameState;
    public DataManager dataManager;
    public static GameManager instance;

    [HideInInspector]
    public bool isAlarmEnemyKilled;
    [HideInInspector]
    public int alarmKillCount;


    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its own object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        dataManager = DataManager.instance;
    }

    public void ChangeState(GameState gs)
    {
        gameState = gs;
    }

    //hàm check win ở bài mục tiêu
    //nếu là thắng
    public void CheckWin()
    {
        // objective is 1-based, so objective 3 reads listObjective[2]. Each call made while no
        // enemies remain schedules another invocation.
        if (dataManager.listObjective[dataManager.objective - 1].remainingEnemies <= 0)
        {
            // Invoke finds the method by its name, so renaming ShowCompletedScreen breaks this
            // call.
            Invoke("ShowCompletedScreen", 2);
        }
    }

    void ShowCompletedScreen()
    {
        GUIManager.instance.DisplayObjectiveCompletedScreen();
    }

    public void AlarmEnemyAction(bool isAlarmEnemy)
    {
        if(isAlarmEnemy&&!isAlarmEnemyKilled)
        {
            // The first flagged call only raises the count to 1. The second sets the flag, and
            // after that neither branch runs.
            if (alarmKillCount > 0)
                isAlarmEnemyKilled = true;
            else
                alarmKillCount++;
        }
        else if (!isAlarmEnemyKilled && !isAlarmEnemy&&!dataManager.isGameOver)
        {
            Debug.Log("game over");
            dataManager.isGameOver = true;
            SoundManager.Instance.Play_Alarm();
            GUIManager.instance.covorBlownText.SetActive(true);
            BELDAFEN.TimeX.Delay.Instance.WaitForSecond(3, () =>
            {
                SoundManager.Instance.Stop_Alarm();
                dataManager.t = 0f;
            });
        }
    }
}
