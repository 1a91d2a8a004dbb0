/*
 * Simple stopwatch reached through the static Instance, which the last Awake sets: StopTime logs
 * seconds of Time.time elapsed since the latest StartTime.
 */
using UnityEngine;

public class TempTimeManager : MonoBehaviour
{
    public static TempTimeManager Instance;
    float startTime;

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartTime()
    {
        Debug.Log("Start Time Count..");
        startTime = Time.time;
    }
    public void StopTime()
    {
        Debug.Log("Time Count=" + (Time.time - startTime));
    }
}
