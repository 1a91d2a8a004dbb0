/*
 * Hides itself timeToDisable seconds after each enable, counting real time so a zero
 * Time.timeScale does not hold it open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeNotification : MonoBehaviour
{

    public float timeToDisable;

    void Start()
    {

    }

    private void OnEnable()
    {
        Debug.Log("---Upgrade OnEnable---");
        StartCoroutine(WaitForDisable());
    }

    IEnumerator WaitForDisable()
    {
        yield return new WaitForSecondsRealtime(timeToDisable);
        gameObject.SetActive(false);
    }

}
