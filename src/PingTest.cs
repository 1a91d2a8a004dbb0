/*
 * Checks connectivity forever in a coroutine: each round starts a Ping, polls it every 0.1 s for
 * up to 5 s, logs connected or not connected, then destroys it and begins the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PingTest : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(CheckConnectionToMasterServer());
    }
    void Update()
    {

    }

    IEnumerator CheckConnectionToMasterServer()
    {
        while (true)
        {

            Ping pingMasterServer = new Ping("https://masterserver.example");

            Debug.Log(pingMasterServer.ip);

            float startTime = Time.time;
            // The timeout uses Time.time, so it counts game time and follows Time.timeScale.
            while (!pingMasterServer.isDone && Time.time < (startTime + 5))
            {
                yield return new WaitForSeconds(0.1f);
            }

            if (pingMasterServer.isDone)
            {
                InternetConnectionMessage();
            }
            else
            {
                NoInternetConnectionMessage();
            }
            pingMasterServer.DestroyPing();

        }
    }

    void InternetConnectionMessage()
    {
        Debug.Log("Conncected");
    }

    void NoInternetConnectionMessage()
    {
        Debug.Log("Not Conncected");
    }
}
