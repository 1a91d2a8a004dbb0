/*
 * Plays a continuous mix of impact sounds: three endless coroutines each pick a random clip from
 * their own array and wait a random interval between their min and max. Every clip goes through
 * PlayAudio, which reuses an idle AudioSource from a shared pool on a child object and adds a new
 * one when all are busy, so the pool can grow but is never trimmed here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundTest : MonoBehaviour
{
    [Range(0, 1)]
    public float minMetalRange = 0.5f, maxMetalRange = 0.5f,
        minFlybyRange = 0.5f, maxFlybyRange = 0.5f, minBodyFleshRange = 0.5f, maxBodyFleshRange = 0.5f;

    public AudioClip[] metalImpacts, flybyImpacts, bodyFleshImpacts;
    public List<AudioSource> impactAudioSource = new List<AudioSource>();
    private GameObject impactGameObject;

    void Start()
    {
        // The child object must exist before CreateAudioSource runs, since every source is added
        // to it.
        impactGameObject = new GameObject("Impact AudioSource");
        impactGameObject.transform.parent = transform;
        for (int i = 0; i < 10; i++)
        {
            impactAudioSource.Add(CreateAudioSource());
        }

        // Coroutines are started by name, so these strings must match the method names.
        StartCoroutine("MetalImpact_Coroutine");
        StartCoroutine("FlybyImpact_Coroutine");
        StartCoroutine("BodyFleshImpact_Coroutine");
    }

    IEnumerator BodyFleshImpact_Coroutine()
    {
        while (true)
        {
            // Random.Range with ints excludes the upper bound, so any index can be picked; each
            // clip array needs at least one entry.
            PlayAudio(bodyFleshImpacts[Random.Range(0, bodyFleshImpacts.Length)]);
            yield return new WaitForSeconds(Random.Range(minBodyFleshRange, maxBodyFleshRange));
        }
    }

    IEnumerator MetalImpact_Coroutine()
    {
        while (true)
        {
            PlayAudio(metalImpacts[Random.Range(0, metalImpacts.Length)]);
            yield return new WaitForSeconds(Random.Range(minMetalRange, maxMetalRange));
        }
    }

    IEnumerator FlybyImpact_Coroutine()
    {
        while (true)
        {
            PlayAudio(flybyImpacts[Random.Range(0, flybyImpacts.Length)]);
            yield return new WaitForSeconds(Random.Range(minFlybyRange, maxFlybyRange));
        }
    }

    void PlayAudio(AudioClip clip)
    {
        for (int i = 0; i < impactAudioSource.Count; i++)
        {
            if (!impactAudioSource[i].isPlaying)
            {
                impactAudioSource[i].clip = clip;
                impactAudioSource[i].Play();
                return;
            }
        }

        AudioSource a = CreateAudioSource();
        a.clip = clip;
        a.Play();
        impactAudioSource.Add(a);
    }

    AudioSource CreateAudioSource()
    {
        AudioSource a = impactGameObject.AddComponent<AudioSource>();
        a.volume = 0.3f;
        a.playOnAwake = false;
        return a;
    }
}
