/*
 * Keeps one entry of players active, starting at index zero; pressing N or calling
 * Action_NextLevel hides every entry and activates the next.
 */
using UnityEngine;

public class TestManager : MonoBehaviour
{
    public GameObject[] players;
    int no;

    // Use this for initialization
    void Start()
    {
        SetActivePlayer(false);
        players[no].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            Action_NextLevel();
        }
    }

    public void Action_NextLevel()
    {
        SetActivePlayer(false);

        no = no + 1;
        // Wraps at six regardless of players.Length, so index 5 goes back to 0.
        no = no % 6;
        players[no].SetActive(true);
    }

    void SetActivePlayer(bool value)
    {
        for (int loop = 0; loop < players.Length; loop++)
        {
            players[loop].SetActive(value);
        }
    }
}
