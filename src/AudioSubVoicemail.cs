/*
 * Plays a voicemail when the player walks into this trigger, and makes the phone's emission pulse
 * while a voicemail waits. On entry, and only when the saved voicemail state is 1, it clears
 * emissionCurveRunning to end the pulse loop and zeroes the glow. It then saves state 2, starts
 * the subtitles and the audio manager's voicemail wait, and blocks the player and the phone from
 * interacting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class AudioSubVoicemail : MonoBehaviour
{
    public FirstPersonController fpc;

    public AudioSubManager audioSubtitle;

	public AnimationCurve alarmClockEmissionCurve; // control the ringing pulse of alarmClock
	public bool emissionCurveRunning;
	Renderer rend;
	public bool mariaTalking = false;

    public StarGazing1_StarMap starmap;
    public PhoneReplayVoicemail replayVoicemail;
    //Variables for subs on/off logic
	public List<int> audioSubIndex = new List<int>();
	public List<int> audioSubWaitForSeconds = new List<int>();
    public int subBox = 1;

    private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
            if (PlayerPrefs.GetInt("gotVoicemail") == 1)
            {
                emissionCurveRunning = false;
                replayVoicemail.GetComponent<Renderer>().material.SetFloat("_EmitStrength", 0);
                mariaTalking = true;
                // Moving the saved state from 1 to 2 makes the check above fail on every later
                // entry, so the voicemail plays once.
                SaveManager.Save_GotVoicemail(2);
                StartCoroutine(playAudioSubs());
                StartCoroutine(AudioManager.instance.WaitForVoicemailEnd());

                // The star map becomes interactable only if no starmap key has been saved yet.
                if (!PlayerPrefs.HasKey("starmap"))
                {
                    starmap.canInteractWith = true;
                }

                replayVoicemail.hasTriggeredVoicemail = true;
                replayVoicemail.canInteractWith = false;
                fpc.canInteract = false;
            }
		}
	}

	public IEnumerator playAudioSubs()
	{
        audioSubtitle.phoneRinging = true;
        // The subtitles begin one second after phoneRinging is set.
        yield return new WaitForSeconds(1f);
        audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds);
	}

	// control the phone ringing pulse
	public IEnumerator EmissionCurve()
	{
		rend = replayVoicemail.GetComponent<Renderer>();

		emissionCurveRunning = true;
		float x = 0f;
		while (emissionCurveRunning)
		{
			// At 0.65 per second, x sweeps from 0 to 1 in about 1.54 seconds and then wraps to 0,
			// so the curve repeats as a steady pulse.
			x += Time.deltaTime * 0.65f;
			if (x > 1)
			{
				x = 0;
			}

			rend.material.SetFloat("_EmitStrength", alarmClockEmissionCurve.Evaluate(x));
			yield return new WaitForEndOfFrame();
		}
	}
}
