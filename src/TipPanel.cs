/*
 * Shows a paused tip screen matched to the current objective. OnEnable stops time, hides every tip
 * and upgrade notice, then uses the objective's tipType to show one entry of tips and, when the
 * current sniper's ammo capacity is below the objective's enemy count, the entry of bulletUpgrade
 * at the same index. Update waits for a left click, after which the panel hides itself, restores
 * time unless the help screen is showing, and asks GUIManager for a screenshot.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour
{
    /// <summary>
    /// Guards Update so only the first click after each enable closes the panel; OnEnable sets it
    /// again.
    /// </summary>
    private bool isActive = true;
    /// <summary>
    /// Indexed by tip type: normal uses 0 and lN uses N - 1, so at least 18 entries are needed to
    /// cover l18.
    /// </summary>
    public GameObject[] tips;
    /// <summary>
    /// Parallel to tips: the notice shown at an index belongs to the tip at the same index.
    /// </summary>
    public GameObject[] bulletUpgrade;

    /// <summary>
    /// Runs each time the panel is enabled, so values are read fresh from DataManager on every
    /// showing.
    /// </summary>
    private void OnEnable()
    {
        isActive = true;
        // With timeScale 0 the game pauses, but Update still runs, so the click check below keeps
        // working.
        Time.timeScale = 0;

        // Clears anything left on from the previous showing before a single tip is turned on.
        SetAllTextFalse();

        // objective is 1-based, hence the - 1; at most one branch matches, and a type outside the
        // chain shows nothing while time stays paused.
        if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.normal)
        {
            // normal is the first type and maps to index 0.
            tips[0].SetActive(true);
            // The sniper and its ammo-capacity stage are both 1-based. Example: capacity 6 against
            // 8 enemies shows the notice; 8 against 8 does not.
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                // Shown only together with tips[0], as each branch pairs the same index in both
                // arrays.
                bulletUpgrade[0].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l2)
        {
            // From l2 onward, the number in the type's name is one more than the index used.
            tips[1].SetActive(true);
            // The same capacity test is repeated in every branch, so a change to it must be made
            // in all 18.
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[1].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l3)
        {
            // Example: an objective whose tipType is l3 turns on tips[2].
            tips[2].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[2].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l4)
        {
            // l4 maps to tips[3] and its notice to bulletUpgrade[3].
            tips[3].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[3].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l5)
        {
            // l5 shows tips[4]; with 5 shots against 7 enemies, bulletUpgrade[4] is shown too.
            tips[4].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[4].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l6)
        {
            tips[5].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[5].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l7)
        {
            // l7 shows tips[6], with bulletUpgrade[6] under the same capacity test.
            tips[6].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[6].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l8)
        {
            tips[7].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[7].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l9)
        {
            tips[8].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[8].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l10)
        {
            // l10 maps to index 9; the indices stay one below the type number up to the end of the
            // chain.
            tips[9].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[9].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l11)
        {
            tips[10].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[10].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l12)
        {
            tips[11].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[11].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l13)
        {
            tips[12].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[12].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l14)
        {
            // l14 maps to index 13, so tips needs at least 14 entries for objectives of this type.
            tips[13].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[13].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l15)
        {
            tips[14].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[14].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l16)
        {
            // l16 uses tips[15]; a shorter tips array throws here only for objectives of this
            // type.
            tips[15].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[15].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l17)
        {
            tips[16].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[16].SetActive(true);
            }
        }
        else if (DataManager.instance.listObjective[DataManager.instance.objective - 1].tipType == TipType.l18)
        {
            // l18, the last type checked, uses index 17, the highest index either array must hold.
            tips[17].SetActive(true);
            if (DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].listStage[DataManager.instance.listSniper[DataManager.instance.current_Sniper - 1].current_Stage_AmmoCapacity - 1].ammoCapacity < DataManager.instance.listObjective[DataManager.instance.objective - 1].listEnemy.Count)
            {
                bulletUpgrade[17].SetActive(true);
            }
        }
    }

    void Start()
    {
    }

    void Update()
    {

        // GetMouseButtonDown fires only on the frame of the press, so a button held from before
        // the panel opened does not close it.
        if (isActive && Input.GetMouseButtonDown(0))
        {
            isActive = false;
            // If HelpScreenDisplay.isActive is set, timeScale is left at 0 when the panel closes.
            if (!HelpScreenDisplay.isActive)
            {
                Time.timeScale = 1;
            }

            // Deactivating here means the next OnEnable will pause time and pick a tip again.
            gameObject.SetActive(false);
            // Called after hiding the panel, in the same frame.
            GUIManager.instance.TakeScreenshot();
        }
    }

    /// <summary>
    /// Turns off every entry in both arrays, whatever their lengths.
    /// </summary>
    private void SetAllTextFalse()
    {

       // bulletUpgrade is cleared first, then tips; the order does not matter since both end fully
       // off.
       for(int i = 0; i <bulletUpgrade.Length; i++)
        {
            bulletUpgrade[i].SetActive(false);
        }

       for(int j =0; j < tips.Length; j++)
        {
            tips[j].SetActive(false);
        }

        
    }
}
