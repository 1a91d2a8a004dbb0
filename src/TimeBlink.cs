/*
 * Makes a numeric countdown Text blink near the end and speaks each number from 10 down to 0.
 * Update reads the displayed value every frame. OnEnable and OnDisable restore visibility, so the
 * text never stays hidden after a blink.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBlink : MonoBehaviour
{

    public int startBlinkTime = 10;
    public float blinkInterval = 0.2f;

    Text timeText;
    float timeCount = 0;

    int preTime = 0;

    void Awake()
    {
        timeText = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        timeText.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

        // The Text must hold a plain integer at all times, or int.Parse throws every frame.
        int currTime = int.Parse(timeText.text);

        // The test is strictly below startBlinkTime, so with 10 the blinking starts at 9 while the
        // voice starts at 10.
        if (currTime < startBlinkTime)
        {

            timeCount += Time.deltaTime;
            // Toggles visibility roughly every blinkInterval seconds; any leftover time is dropped
            // when timeCount resets.
            if (timeCount > blinkInterval)
            {

                timeCount = 0;
                timeText.enabled = !timeText.enabled;

            }

        }


        if (currTime <= 10)
        {
            // Speaks once per change of value. preTime starts at 0, so a display that begins at 0
            // is never spoken.
            if (currTime != preTime)
            {
                preTime = currTime;

                // Each case plays numbers[currTime], so the array needs 11 entries, and a value
                // below 0 matches no case. Play_VoiceClip skips a number while the voice source is
                // busy.
                switch (currTime)
                {

                    case 0:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[0]);

                        break;

                    case 1:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[1]);

                        break;
                    case 2:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[2]);

                        break;

                    case 3:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[3]);

                        break;
                    case 4:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[4]);

                        break;

                    case 5:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[5]);

                        break;
                    case 6:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[6]);

                        break;

                    case 7:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[7]);

                        break;
                    case 8:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[8]);

                        break;

                    case 9:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[9]);

                        break;

                    case 10:
                        SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.numbers[10]);

                        break;
                }

            }
        }

    }

    void OnDisable()
    {
        timeText.enabled = true;
    }
}
