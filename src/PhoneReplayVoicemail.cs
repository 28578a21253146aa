/*
 * Replays a voicemail once the phone may be clicked again and the voicemail has been triggered. It
 * starts the subtitles and the replay sound together, blocks interaction and puts the player's
 * interactor on cooldown.
 */
using UnityEngine;

public class PhoneReplayVoicemail : MemoryObject
{
    public bool hasTriggeredVoicemail;
    public AudioSubVoicemail audiosubVoicemail;
    public AlarmClock alarmClock;

    override
    public void Interact()
    {
        if (canClickAgain && hasTriggeredVoicemail)
        {
            audiosubVoicemail.mariaTalking = true;
            canInteractWith = false;
            // The subtitle coroutine is started on the voicemail component, so it runs under that
            // object rather than this one.
            audiosubVoicemail.StartCoroutine(audiosubVoicemail.playAudioSubs());
            AudioManager.instance.PlayOneShotAttached(AudioManager.Events.MariaVoicemailReplay, this.gameObject);
            StartCoroutine(AudioManager.instance.WaitForVoicemailReplayEnd());
            fpc.canInteract = false;
            interacted = true;
            fpc.GetComponent<PlayerDetectAndInteract>().ObjectCooldown();
        }
    }
}
