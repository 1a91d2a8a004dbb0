/*
 * Exercises the SoundManager that MainScene builds, after a 0.6 second run so the scene is set up.
 * The tests call SoundManager and GUIManager methods directly. They then read each audio source's
 * clip, volume, isPlaying and object activity. This checks the music cross-fade, per-channel
 * playback, the music and effects toggles, voice and effect priority, and the stacking of enemy
 * fire loops.
 */
using UnityEngine;
using Xunit;

/// <summary>Sound, through the SoundManager of the scene that play builds.</summary>
public class SoundTests : Fresh
{
    /// <summary>
    /// Looked up on every use, so it always refers to the instance the opened scene made.
    /// </summary>
    SoundManager sound => SoundManager.Instance;

    /// <summary>
    /// Opens the main scene and runs it 0.6 seconds. The tests call this helper explicitly before
    /// using sound.
    /// </summary>
    void Start()
    {
        MainScene.Open();
        Engine.Run(0.6f);
    }

    [Fact]
    public void ChannelsPlay_ChapterMusicCrossFades_AndTheAmbienceLoops()
    {
        Start();
        sound.MenuBackground();
        Assert.Same(sound.menuScreenBackgroundClip, sound.bgAudioSource.clip);
        Assert.True(sound.bgAudioSource.isPlaying);
        sound.Chapter2Background();
        // At 0.2 seconds into the change the old clip is still on at reduced volume. By 1.2
        // seconds the chapter 2 clip has taken over at full level.
        Engine.Run(0.2f);
        Assert.True(sound.bgAudioSource.volume < sound.backGroundVolume);
        Assert.Same(sound.menuScreenBackgroundClip, sound.bgAudioSource.clip);
        Engine.Run(1f);
        Assert.Same(sound.chapter2BackgroundClip, sound.bgAudioSource.clip);
        Assert.True(sound.bgAudioSource.volume >= sound.backGroundVolume);

        sound.Play_Alarm();
        sound.Play_EnemySniper();
        sound.Play_Helicopter();
        sound.Play_Airport();
        Assert.True(sound.alarmAudioSource.isPlaying && sound.enemySniperAudioSource.isPlaying && sound.helicopterAudioSource.isPlaying);
        Assert.True(sound.airportAudioSource.gameObject.activeSelf);
        sound.Stop_Alarm();
        sound.Stop_Airport();
        Assert.False(sound.alarmAudioSource.isPlaying);
        Assert.False(sound.airportAudioSource.gameObject.activeSelf);
    }

    [Fact]
    public void Toggles_MusicComesBackAtItsOwnLevel_EffectsOffSilenceEnemyFireImpactsUntilOnAgain()
    {
        MainScene.Open();
        // The volumes are set between opening and running the scene. The toggle must bring music
        // back at this 0.8, not at some fixed level.
        sound.bgAudioSource.volume = 0.8f;
        sound.buttonAudioSource.volume = 0.5f;
        Engine.Run(0.6f);
        GUIManager.instance.ActionToogle_BGSound();
        Assert.Equal(0f, sound.bgAudioSource.volume);
        GUIManager.instance.ActionToogle_BGSound();
        Assert.Equal(0.8f, sound.bgAudioSource.volume);

        sound.StartEnemyFire();
        // Enemy fire is started first so the impact object exists. Turning other sounds off
        // deactivates it, and turning them on reactivates it.
        GameObject impacts = GameObject.Find("Impact AudioSource");
        GUIManager.instance.ActionToggle_OtherSound();
        Assert.False(impacts.activeSelf);
        GUIManager.instance.ActionToggle_OtherSound();
        Assert.True(impacts.activeSelf);
    }

    [Fact]
    public void AVoiceClipDoesNotCutOneThatPlays_AForcedEffectCutsIt()
    {
        Start();
        sound.Play_VoiceClip(sound.voiceClips.firstBlood);
        // The second voice clip is refused while the first plays. After 1.1 seconds the same call
        // succeeds.
        sound.Play_VoiceClip(sound.voiceClips.megaKill);
        Assert.Same(sound.voiceClips.firstBlood, sound.voiceSoundAudioSource.clip);
        Engine.Run(1.1f);
        sound.Play_VoiceClip(sound.voiceClips.megaKill);
        Assert.Same(sound.voiceClips.megaKill, sound.voiceSoundAudioSource.clip);

        sound.Play_VFX1(sound.breathClip);
        // Effect channel 1 likewise keeps a playing clip, but Play_VFX1WithForce replaces it at
        // once.
        sound.Play_VFX1(sound.zoomClip);
        Assert.Same(sound.breathClip, sound.vfxAudioSource1.clip);
        sound.Play_VFX1WithForce(sound.zoomClip);
        Assert.Same(sound.zoomClip, sound.vfxAudioSource1.clip);
        Assert.True(sound.vfxAudioSource1.isPlaying);
    }

    [Fact]
    public void EnemyFireLoopsStack_TheirImpactsPlayUntilTheLastStops_LastInFirstOut()
    {
        Start();
        sound.StartEnemyFire();
        sound.StartEnemyFire();
        // Each StartEnemyFire adds one looping AudioSource to enemyFireObj, so two calls give two.
        AudioSource[] loops = sound.enemyFireObj.GetComponents<AudioSource>();
        Assert.Equal(2, loops.Length);
        Assert.True(loops[0].loop && loops[0].isPlaying);
        Engine.Run(1f);
        Assert.Contains(sound.GetComponentsInChildren<AudioSource>(), s => s.gameObject.name == "Impact AudioSource" && s.isPlaying);

        // The first stop removes the later source, leaves loops[0] and keeps the impact object.
        // The second stop removes the last source and the impact object too.
        sound.StopEnemyFire();
        Engine.Frame();
        Assert.Equal(new[] { loops[0] }, sound.enemyFireObj.GetComponents<AudioSource>());
        Assert.True(GameObject.Find("Impact AudioSource") != null);
        sound.StopEnemyFire();
        Engine.Frame();
        Assert.Empty(sound.enemyFireObj.GetComponents<AudioSource>());
        Assert.Null(GameObject.Find("Impact AudioSource"));
    }
}
