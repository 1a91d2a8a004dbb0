/*
 * Plays every sound of the game through one instance that survives scene loads and is reached by
 * SoundManager.Instance. Music uses one source that fades between chapter tracks. Effects use five
 * general sources, several single-purpose sources, looping enemy-fire sources and a pool of impact
 * sources fed by endless random timers. Awake loads isBgMute and isOtherMute from PlayerPrefs,
 * where true means audible. Start captures the inspector volumes before applying those flags, so
 * each switch can restore the levels later. Enemy fire and the effect switch together decide when
 * the impact holder is active and its impacts can be heard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject.
    /// </summary>
    public static SoundManager Instance = null;

    [HideInInspector]
    public bool isAirportMode = false;

    #region Fields

    /// <summary>
    /// Holder for the looping sources that StartEnemyFire adds; OtherSound deactivates it to
    /// silence them all together.
    /// </summary>
    public GameObject enemyFireObj;

    [Header("-----Audio Sources-----")]
    public AudioSource bgAudioSource;
    public AudioSource vfxAudioSource1;
    public AudioSource vfxAudioSource2;
    public AudioSource vfxAudioSource3;
    public AudioSource vfxAudioSource4;
    public AudioSource vfxAudioSource5;
    public AudioSource buttonAudioSource;
    public AudioSource birdAudioSource;
    public AudioSource alarmAudioSource;
    public AudioSource blastAudioSource;
    public AudioSource enemySniperAudioSource;
    public AudioSource helicopterAudioSource;
    public AudioSource airportAudioSource;
    public AudioSource voiceSoundAudioSource;

    [Header("-----Audio Clips-----")]
    public AudioClip buttonClick;
    public AudioClip zoomClip;
    public AudioClip breathClip;
    public AudioClip fireClip;
    public AudioClip slowMotionClip;
    public AudioClip enemyHit;
    public AudioClip heartBeat;
    public AudioClip barrleBoom;
    public AudioClip machineGun;
    public AudioClip zombieHit;
    public AudioClip reload;
    public AudioClip menuScreenBackgroundClip;
    public AudioClip chapter1BackgroundClip;
    public AudioClip chapter2BackgroundClip;
    public AudioClip chapter3BackgroundClip;
    public AudioClip[] enemyFire;
    public AudioClip[] metalImpacts;
    public AudioClip[] flybyImpacts;
    public AudioClip[] bodyFleshImpacts;
    public AudioClip[] airportClips;

    public VoiceClips voiceClips;

    [Header("-----Properties-----")]
    public float backGroundVolume = 0.4f;
    public float enemyFiringVolume = 0.15f;
    /// <summary>
    /// Bounds in seconds for the random gap between metal impacts; with both at 0.5 the gap is
    /// always 0.5 s. The flyby and flesh pairs below work the same way.
    /// </summary>
    [Range(0, 3)]
    public float minMetalRange = 0.5f;
    [Range(0, 3)]
    public float maxMetalRange = 0.5f;
    [Range(0, 1)]
    public float minFlybyRange = 0.5f;
    [Range(0, 1)]
    public float maxFlybyRange = 0.5f;
    [Range(0, 1)]
    public float minBodyFleshRange = 0.5f;
    [Range(0, 1)]
    public float maxBodyFleshRange = 0.5f;

    /// <summary>
    /// Inspector volumes captured in Start before any mute is applied, so BgSound and OtherSound
    /// can restore them after setting 0.
    /// </summary>
    float defaultBgAudioVolume;
    float defaultVfxAudio1Volume;
    float defaultVfxAudio2Volume;
    float defaultVfxAudio3Volume;
    float defaultVfxAudio4Volume;
    float defaultVfxAudio5Volume;
    float defaultButtonVolume;

    /// <summary>
    /// Holder for the impact pool, created inactive; its sources only sound while
    /// Play_EnemyFireImpact has it active.
    /// </summary>
    GameObject impactGameObject;

    /// <summary>
    /// Announcer clips grouped into one inspector foldout. TimeBlink indexes numbers by the
    /// countdown value, so it needs entries 0 through 10.
    /// </summary>
    [System.Serializable]
    public class VoiceClips
    {
        public AudioClip notEnoughCoin;
        public AudioClip easy;
        public AudioClip enemyStructureDestroyed;
        public AudioClip firstBlood;
        public AudioClip killingSpree;
        public AudioClip massacre;
        public AudioClip mayhem;
        public AudioClip megaKill;
        public AudioClip mosterKill;
        public AudioClip oneEnemyLeft;
        public AudioClip ownage;
        public AudioClip ramPage;
        public AudioClip timeUp;
        public AudioClip unStoppable;
        public AudioClip upgradeComplete;
        public AudioClip healthLow;
        public AudioClip[] headshot;
        public AudioClip[] enterToSurvival;
        public AudioClip[] numbers;
        public AudioClip[] missionFail;
        public AudioClip[] missionComplete;
    }

    #endregion

    /// <summary>
    /// Looping enemy-fire sources in the order they started; StopEnemyFire removes the newest
    /// first.
    /// </summary>
    List<AudioSource> enemyFireAudioSoures = new List<AudioSource>();
    /// <summary>
    /// Impact pool, filled with ten sources in Start and grown by PlayAudio when all are busy;
    /// entries are never removed.
    /// </summary>
    List<AudioSource> impactAudioSource = new List<AudioSource>();

    /// <summary>
    /// True means audible: BgSound(true) and OtherSound(true) restore the volumes. Awake fills both
    /// flags from PlayerPrefs before Start applies them.
    /// </summary>
    public bool isBgMute = false;
    public bool isOtherMute = false;

    #region Unity Methods

    /// <summary>
    /// The first instance is kept across scene loads by DontDestroyOnLoad.
    /// </summary>
    void Awake()
    {

        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }



        isBgMute = GetIsBgSound();
        isOtherMute = GetIsOtherSound();


    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("sound manager");

        buttonAudioSource.clip = buttonClick;

        // These reads must come before BgSound and OtherSound below, which set volumes to 0 for a
        // group that is off; reading afterwards would store 0 as the default.
        defaultBgAudioVolume = bgAudioSource.volume;
        defaultVfxAudio1Volume = vfxAudioSource1.volume;
        defaultVfxAudio2Volume = vfxAudioSource2.volume;
        defaultVfxAudio3Volume = vfxAudioSource3.volume;
        defaultVfxAudio4Volume = vfxAudioSource4.volume;
        defaultVfxAudio5Volume = vfxAudioSource5.volume;
        defaultButtonVolume = buttonAudioSource.volume;

        bgAudioSource.volume = backGroundVolume;

        BgSound(isBgMute);
        OtherSound(isOtherMute);

        impactGameObject = new GameObject("Impact AudioSource");
        impactGameObject.transform.parent = transform;
        impactGameObject.SetActive(false);

        // Ten sources to begin with; PlayAudio adds more when all of them are busy.
        for (int i = 0; i < 10; i++)
        {

            impactAudioSource.Add(CreateAudioSource());

        }

        // Started by name, so the methods must keep these exact names. All three loop forever and
        // keep choosing clips while the holder is inactive, but its sources cannot play until it
        // is activated.
        StartCoroutine("MetalImpact_Coroutine");
        StartCoroutine("FlybyImpact_Coroutine");
        StartCoroutine("BodyFleshImpact_Coroutine");

        // The airport loop keeps setting clips from now on, but they are only heard after
        // Play_Airport activates this object.
        airportAudioSource.gameObject.SetActive(false);
        StartCoroutine("Airport_Coroutine");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            Debug.Log("--- Z ---");
        }
        else if (Input.GetKeyDown(KeyCode.X))
        {
            Debug.Log("--- X ---");
        }
    }



    #endregion


    #region Enemy Fire Audio Handle

    /// <summary>
    /// Adds one more looping source per call, so overlapping shooters stack. Each source picks a
    /// random clip from enemyFire, which must not be empty. The call ends by turning impacts on
    /// when other sounds are on.
    /// </summary>
    public void StartEnemyFire()
    {

        AudioSource aus = enemyFireObj.AddComponent<AudioSource>();
        aus.volume = enemyFiringVolume;
        aus.clip = enemyFire[UnityEngine.Random.Range(0, enemyFire.Length)];
        aus.loop = true;
        aus.Play();

        enemyFireAudioSoures.Add(aus);

        Play_EnemyFireImpact();

    }

    public void PauseEnemyFiring()
    {
        // Mutes rather than stops, so each loop keeps its position for ResumeEnemyFiring; impacts
        // are switched off on each pass.
        for (int i = 0; i < enemyFireAudioSoures.Count; i++)
        {
            enemyFireAudioSoures[i].mute = true;
            Stop_EnemyFireImpact();
        }
    }

    public void ResumeEnemyFiring()
    {

        // With no firing sources the loop body never runs, so impacts stay off.
        for (int i = 0; i < enemyFireAudioSoures.Count; i++)
        {
            enemyFireAudioSoures[i].mute = false;
            Play_EnemyFireImpact();
        }
    }

    /// <summary>
    /// Removes only the newest source, and switches impacts off first when that source is the last
    /// one. An empty list makes the call do nothing. Destroy removes the AudioSource component and
    /// leaves enemyFireObj in place.
    /// </summary>
    public void StopEnemyFire()
    {

        if (enemyFireAudioSoures.Count < 1)
        {
            return;
        }

        if (enemyFireAudioSoures.Count == 1)
        {
            Stop_EnemyFireImpact();
        }

        AudioSource stopAus = enemyFireAudioSoures[enemyFireAudioSoures.Count - 1];
        enemyFireAudioSoures.Remove(stopAus);

        Destroy(stopAus);
    }
    #endregion

    #region Play ButtonClick
    public void Play_BirdSound()
    {
        birdAudioSource.Play();
    }

    public void Stop_BirdSound()
    {
        birdAudioSource.Stop();
    }

    /// <summary>
    /// Restarts the click on rapid presses instead of letting it run on; its clip is set once in
    /// Start.
    /// </summary>
    public void Play_ButtonClick()
    {

        if (buttonAudioSource.isPlaying)
        {
            buttonAudioSource.Stop();
        }
        buttonAudioSource.Play();
    }

    #endregion

    #region Play VFX1
    /// <summary>
    /// Ignores the request while the source is busy, so a new clip never cuts off the current one;
    /// the WithForce variants below restart the source instead.
    /// </summary>
    public void Play_VFX1(AudioClip clip)
    {
        if (vfxAudioSource1.isPlaying)
        {
            return;
        }
        vfxAudioSource1.clip = clip;
        vfxAudioSource1.Play();
    }


    public void Play_VFX2(AudioClip clip)
    {
        if (vfxAudioSource2.isPlaying)
        {
            return;
        }
        vfxAudioSource2.clip = clip;
        vfxAudioSource2.Play();

    }

    public void Play_VFX3(AudioClip clip)
    {
        if (vfxAudioSource3.isPlaying)
        {
            return;
        }
        vfxAudioSource3.clip = clip;
        vfxAudioSource3.Play();
    }


    /// <summary>
    /// Stops any current clip and plays this one from the start.
    /// </summary>
    public void Play_VFX1WithForce(AudioClip clip)
    {
        if (vfxAudioSource1.isPlaying)
        {
            vfxAudioSource1.Stop();
        }
        vfxAudioSource1.clip = clip;
        vfxAudioSource1.Play();
    }


    public void Play_VFX2WithForce(AudioClip clip)
    {
        if (vfxAudioSource2.isPlaying)
        {
            vfxAudioSource2.Stop();
        }

        vfxAudioSource2.clip = clip;
        vfxAudioSource2.Play();
    }

    public void Play_VFX3WithForce(AudioClip clip)
    {
        if (vfxAudioSource3.isPlaying)
        {
            vfxAudioSource3.Stop();
        }

        vfxAudioSource3.clip = clip;
        vfxAudioSource3.Play();
    }

    /// <summary>
    /// Sets loop and leaves it set. Play_VFX3 and Play_VFX3WithForce don't reset it, so only
    /// Stop_VFX3 turns looping off again; VFX4 works the same way with Stop_VFX4.
    /// </summary>
    public void Play_VFX3InLoop(AudioClip clip)
    {
        if (vfxAudioSource3.isPlaying)
        {
            return;
        }
        Debug.Log("VFX3InLoop" + clip.name);
        vfxAudioSource3.clip = clip;

        vfxAudioSource3.loop = true;
        vfxAudioSource3.Play();
    }

    public void Play_VFX4InLoop(AudioClip clip)
    {
        if (vfxAudioSource4.isPlaying)
        {
            return;
        }
        vfxAudioSource4.clip = clip;
        vfxAudioSource4.loop = true;
        vfxAudioSource4.Play();
    }

    /// <summary>
    /// There is no busy check, so a second reload restarts the clip from the beginning.
    /// </summary>
    public void Play_ReloadSound()
    {
        vfxAudioSource5.clip = reload;
        vfxAudioSource5.Play();
    }

    #endregion

    #region Stop VFX
    public void Stop_VFX1()
    {
        vfxAudioSource1.Stop();
    }

    public void Stop_VFX2()
    {
        vfxAudioSource2.Stop();
    }
    public void Stop_VFX3()
    {
        // Clears the loop flag that Play_VFX3InLoop set, so the next one-shot on this source plays
        // once.
        vfxAudioSource3.loop = false;
        vfxAudioSource3.Stop();
    }

    public void Stop_VFX4()
    {
        vfxAudioSource4.loop = false;
        vfxAudioSource4.Stop();
    }

    public void Stop_Reload()
    {
        vfxAudioSource5.Stop();
    }

    /// <summary>
    /// Returns early when other sounds are off, so impacts never become audible while effects are
    /// muted.
    /// </summary>
    public void Play_EnemyFireImpact()
    {
        if (!isOtherMute)
        {
            return;
        }

        impactGameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivating the holder silences every pool source at once, while the impact coroutines keep
    /// running.
    /// </summary>
    public void Stop_EnemyFireImpact()
    {
        impactGameObject.SetActive(false);
    }

    #endregion

    #region Play/Stop Alarm

    public void Play_Alarm()
    {
        if (!alarmAudioSource.isPlaying)
        {
            alarmAudioSource.Play();
        }
    }

    public void Stop_Alarm()
    {
        alarmAudioSource.Stop();
    }
    #endregion

    #region Play/Stop EnemySniper

    public void Play_EnemySniper()
    {
        if (!enemySniperAudioSource.isPlaying)
        {
            enemySniperAudioSource.Play();
        }
    }

    public void Stop_EnemySniper()
    {
        enemySniperAudioSource.Stop();
    }
    #endregion

    #region Play/Stop Blast

    public void Play_Blast()
    {
        if (!blastAudioSource.isPlaying)
        {
            blastAudioSource.Play();
        }
    }

    public void Stop_Blast()
    {
        blastAudioSource.Stop();
    }

    #endregion


    #region Play/Stop Helicopter

    public void Play_Helicopter()
    {
        if (!helicopterAudioSource.isPlaying)
        {
            helicopterAudioSource.Play();
        }
    }

    public void Stop_Helicopter()
    {
        helicopterAudioSource.Stop();
    }

    #endregion


    #region Play/Stop AirPort

    /// <summary>
    /// Activates the airport source and plays whatever clip the loop set last; Stop_Airport only
    /// deactivates it.
    /// </summary>
    public void Play_Airport()
    {
        airportAudioSource.gameObject.SetActive(true);
        airportAudioSource.Play();
    }

    public void Stop_Airport()
    {
        airportAudioSource.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each pass plays a random airport clip, then waits its length plus a whole 2, 3 or 4 seconds,
    /// since the int Random.Range excludes 5. A 6 s clip waits 8 to 10 s. An empty airportClips
    /// makes the index throw and ends the loop.
    /// </summary>
    IEnumerator Airport_Coroutine()
    {

        for (; ; )
        {
            int randClip = UnityEngine.Random.Range(0, airportClips.Length);
            airportAudioSource.clip = airportClips[randClip];
            airportAudioSource.Play();

            float waitTime = airportClips[randClip].length + UnityEngine.Random.Range(2, 5);
            yield return new WaitForSeconds(waitTime);
        }
    }

    #endregion


    #region Background Music


    /// <summary>
    /// Flips, saves and applies the setting, then returns the new value, which is true when music
    /// is now on.
    /// </summary>
    public bool BgSoundToggle()
    {
        isBgMute = !isBgMute;
        SetIsBgSound(isBgMute);
        if (!isBgMute)
        {
            BgSound(false);
            return false;
        }
        BgSound(true);
        return true;
    }

    /// <summary>
    /// Works like BgSoundToggle for every non-music source; switching them off also hides the
    /// impact holder.
    /// </summary>
    public bool OtherSoundToggle()
    {
        isOtherMute = !isOtherMute;
        SetIsOtherSound(isOtherMute);
        if (!isOtherMute)
        {
            OtherSound(false);
            Stop_EnemyFireImpact();
            return false;
        }
        OtherSound(true);
        // Impacts come back while an enemy still fires.
        if (enemyFireAudioSoures.Count > 0)
            Play_EnemyFireImpact();
        return true;
    }

    /// <summary>
    /// Switches to the menu track at once, without a fade. With music on it resets the volume to
    /// backGroundVolume; with music off the volume stays 0, so the track plays silently.
    /// </summary>
    public void MenuBackground()
    {
        Debug.Log("Background Menu Screen");
        bgAudioSource.clip = menuScreenBackgroundClip;
        if (isBgMute)
        {
            bgAudioSource.volume = backGroundVolume;
        }
        bgAudioSource.Play();
    }

    public void Chapter1Background()
    {
        Debug.Log("Background Chapter 1");
        ChangeBackgroundMusic(chapter1BackgroundClip);

    }

    public void Chapter2Background()
    {
        Debug.Log("Background Chapter 2");
        ChangeBackgroundMusic(chapter2BackgroundClip);
    }

    public void Chapter3Background()
    {
        Debug.Log("Background Chapter 3");
        ChangeBackgroundMusic(chapter3BackgroundClip);

    }

    public void Play_VoiceClip(AudioClip clip)
    {

        if (voiceSoundAudioSource.isPlaying)
        {
            return;
        }
        Debug.Log("Play Voice" + clip.name);
        voiceSoundAudioSource.clip = clip;
        voiceSoundAudioSource.Play();
    }

    /// <summary>
    /// Handle of the running fade, kept so that a new chapter change can stop it and only one fade
    /// drives the volume.
    /// </summary>
    Coroutine inst;
    void ChangeBackgroundMusic(AudioClip clip)
    {

        if (inst != null)
        {
            StopCoroutine(inst);
        }

        inst = StartCoroutine(ChangeBackgroundMusic_Coroutine(clip));
    }

    IEnumerator ChangeBackgroundMusic_Coroutine(AudioClip clip)
    {
        // Volume 0 means music is off or already silent, so the coroutine ends without changing
        // the clip and the old clip stays set.
        if (bgAudioSource.volume == 0)
        {
            yield break;
        }

        float t = bgAudioSource.volume;
        Debug.Log("Bg sounds====" + bgAudioSource.volume);
        // Fades out at one volume unit per second: from 0.4 it takes about 0.4 s, t ending just
        // below 0. Music turned off (isBgMute false) ends either fade where it is, silent.
        while (t > 0 && isBgMute)
        {
            t -= Time.deltaTime;
            bgAudioSource.volume = t;
            yield return 0;
        }

        // The clip changes at the quietest point, between fade-out and fade-in.
        bgAudioSource.clip = clip;
        bgAudioSource.Play();

        // Rises from just below 0 to backGroundVolume rather than to the captured default, and may
        // pass it by one frame's step. From 0.4 the whole change takes about 0.8 s.
        while (t < backGroundVolume && isBgMute)
        {
            t += Time.deltaTime;
            bgAudioSource.volume = t;
            yield return 0;
        }



    }

    /// <summary>
    /// Sets the volume and saves the setting. Off means volume 0 rather than a stopped source, so
    /// the track keeps its place.
    /// </summary>
    void BgSound(bool value)
    {

        if (value) //on
        {
            bgAudioSource.volume = defaultBgAudioVolume;
        }
        else //off
        {
            bgAudioSource.volume = 0;
        }
        SetIsBgSound(value);
    }

    /// <summary>
    /// On restores the five effect sources and the button to their captured volumes, but gives the
    /// named sources below fixed levels, replacing their inspector volumes on every call. Off sets
    /// all of them to 0 and deactivates the voice and enemy-fire objects.
    /// </summary>
    void OtherSound(bool value)
    {

        if (value) //on
        {
            vfxAudioSource1.volume = defaultVfxAudio1Volume;
            vfxAudioSource2.volume = defaultVfxAudio2Volume;
            vfxAudioSource3.volume = defaultVfxAudio3Volume;
            vfxAudioSource4.volume = defaultVfxAudio4Volume;
            vfxAudioSource5.volume = defaultVfxAudio5Volume;
            buttonAudioSource.volume = defaultButtonVolume;

            voiceSoundAudioSource.gameObject.SetActive(true);
            enemyFireObj.SetActive(true);

            birdAudioSource.volume = 0.04f;
            alarmAudioSource.volume = 0.5f;
            blastAudioSource.volume = 1;
            enemySniperAudioSource.volume = 0.2f;
            helicopterAudioSource.volume = 0.3f;
            airportAudioSource.volume = 0.35f;



        }
        else //off
        {

            vfxAudioSource1.volume = 0;
            vfxAudioSource2.volume = 0;
            vfxAudioSource3.volume = 0;
            vfxAudioSource4.volume = 0;
            vfxAudioSource5.volume = 0;
            buttonAudioSource.volume = 0;

            voiceSoundAudioSource.gameObject.SetActive(false);
            enemyFireObj.SetActive(false);

            birdAudioSource.volume = 0;
            alarmAudioSource.volume = 0;
            blastAudioSource.volume = 0;
            enemySniperAudioSource.volume = 0;
            helicopterAudioSource.volume = 0;
            airportAudioSource.volume = 0;

        }
    }

    #endregion

    #region Sound impact provide

    /// <summary>
    /// Each of these three loops plays a random clip from its array through the pool, then waits a
    /// random float time between its two bounds. An empty array makes the index throw and ends that
    /// loop.
    /// </summary>
    IEnumerator BodyFleshImpact_Coroutine()
    {

        for (; ; )
        {
            PlayAudio(bodyFleshImpacts[UnityEngine.Random.Range(0, bodyFleshImpacts.Length)]);
            yield return new WaitForSeconds(UnityEngine.Random.Range(minBodyFleshRange, maxBodyFleshRange));
        }

    }

    IEnumerator MetalImpact_Coroutine()
    {

        for (; ; )
        {
            PlayAudio(metalImpacts[UnityEngine.Random.Range(0, metalImpacts.Length)]);
            yield return new WaitForSeconds(UnityEngine.Random.Range(minMetalRange, maxMetalRange));
        }

    }
    IEnumerator FlybyImpact_Coroutine()
    {

        for (; ; )
        {
            PlayAudio(flybyImpacts[UnityEngine.Random.Range(0, flybyImpacts.Length)]);
            yield return new WaitForSeconds(UnityEngine.Random.Range(minFlybyRange, maxFlybyRange));
        }

    }

    /// <summary>
    /// Uses the first idle pool source; while the holder is inactive none is playing, so the first
    /// source takes every clip. If all are busy it creates one more and keeps it, so ten
    /// overlapping impacts lead to an eleventh source.
    /// </summary>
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

        AudioSource aus = CreateAudioSource();
        aus.clip = clip;
        aus.Play();
        impactAudioSource.Add(aus);
    }

    /// <summary>
    /// Adds the source to the shared holder at volume 0.3 with playOnAwake off, so activating the
    /// holder doesn't start sources on its own.
    /// </summary>
    AudioSource CreateAudioSource()
    {
        AudioSource aus = impactGameObject.AddComponent<AudioSource>();
        aus.volume = 0.3f;
        aus.playOnAwake = false;
        return aus;
    }

    #endregion

    #region Save Settings


    /// <summary>
    /// A missing key reads as 1, so a first launch starts with music on; any stored value other
    /// than 1 reads as off.
    /// </summary>
    bool GetIsBgSound()
    {
        int isOn = PlayerPrefs.GetInt("BgSound", 1);
        if (isOn == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores 1 for on and 0 for off.
    /// </summary>
    void SetIsBgSound(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("BgSound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("BgSound", 0);
        }
    }

    /// <summary>
    /// Same default and rule as GetIsBgSound, applied to the OtherSound key.
    /// </summary>
    bool GetIsOtherSound()
    {
        int isOn = PlayerPrefs.GetInt("OtherSound", 1);
        if (isOn == 1)
        {
            return true;
        }
        return false;
    }

    void SetIsOtherSound(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("OtherSound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("OtherSound", 0);
        }
    }

    #endregion
}
