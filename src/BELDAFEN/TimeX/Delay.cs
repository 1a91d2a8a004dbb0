/*
 * Runs a callback after a delay from a lazily created singleton. Instance builds a GameObject
 * named TimeX with this component on first use, or again after that object is destroyed, and each
 * wait is a coroutine on it, so destroying it drops pending callbacks.
 */
using UnityEngine;
using System.Collections;
using System;

namespace BELDAFEN.TimeX
{
    public class Delay : MonoBehaviour
    {
        static Delay instance = null;
        public static Delay Instance
        {
            get
            {
                if(instance == null)
                {
                    GameObject delayObj = new GameObject("TimeX");
                    instance = delayObj.AddComponent<Delay>();
                }
                return instance;
            }
        }

        public void WaitForSecond(float second,Action action)
        {
            StartCoroutine(WaitForSecond_Coroutine(second,action));
        }
        IEnumerator WaitForSecond_Coroutine(float second,Action action)
        {
            // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the callback back.
            yield return new WaitForSeconds(second);
            if (action != null)
            {
                action();
            }
        }
        public void WaitForRealSecond(float second,Action action)
        {
            StartCoroutine(WaitForRealSecond_Coroutine(second,action));
        }
        IEnumerator WaitForRealSecond_Coroutine(float second,Action action)
        {
            // Polls realtimeSinceStartup each frame, so this wait ignores Time.timeScale and fires
            // on the first frame past the deadline.
            float startTime = Time.realtimeSinceStartup;
            while(Time.realtimeSinceStartup < startTime + second)
            {
                yield return null;
            }
            if (action != null)
            {
                action();
            }
        }        
    }
}
