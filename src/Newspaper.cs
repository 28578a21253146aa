/*
 * Chains the newspaper's ending as coroutines, each waiting on the one before it. First it stops
 * the record player audio, resets the service card fades and shows memory 100. Then it plays the
 * second part of the argument with subtitles and shows memory 67. Last, it unlocks and animates
 * the garden doors and grows the garden light. done makes the chain start only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Newspaper : MemoryObject
{
    public DoorAnimated finalDoor1;
    public DoorAnimated finalDoor2;
    public Animator finalDoor1Anim;
    public Animator finalDoor2Anim;
    public RecordSpin recordSpin;
    public Light gardenLight;
    bool done;

    public override void Interact()
    {
        base.Interact();
    }

    public override void EndInteraction()
    {
        base.EndInteraction();

        if (!done)
        {
            done = true;
            StartCoroutine(WaitForMemory66End());
            memoryIndex = 0;
        }
    }

    IEnumerator WaitForMemory66End()
    {
        // Each wait either yields one frame or waits until the display stops. After that single
        // frame the coroutine carries on without checking isRunning again.
        if(!displayMemories.isRunning)
        {
            yield return new WaitForEndOfFrame(); //displayMemories hasn't started yet, give it a frame
        }
        else
        {
            yield return new WaitUntil(() => displayMemories.isRunning == false);
        }

        AudioManager.instance.StopEventInstance(AudioManager.instance.LoungeRecordPlayer, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true); //stop record radio chatter.
        AudioManager.instance.StopEventInstance(AudioManager.instance.LoungeRecordPlayerMusic, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true); //stop record player music.

        // Only service cards whose FadeToGrey still has audioFade set are reset. The cutoff goes
        // to 0, the fade is marked stopped, and SetAudioFloorTo0 runs from maxCutoff on the card's
        // own component.
        foreach (GameObject fadeMat in GameObject.FindGameObjectsWithTag("ServiceCard"))
        {
            if (fadeMat.GetComponent<FadeToGrey>() && fadeMat.GetComponent<FadeToGrey>().audioFade == true)
            {
                FadeToGrey fade = fadeMat.GetComponent<FadeToGrey>();
                fade.audioFade = false;
                fade.currentCutoff = 0;
                fade.running = false;
                fade.StartCoroutine(fade.SetAudioFloorTo0(fade.maxCutoff));
            }
        }

        displayMemories.memoryDisplay(100, false, 0.2f);
        recordSpin.run = false;
        StartCoroutine(WaitForMemory100End());
    }

    IEnumerator WaitForMemory100End()
    {
        if(!displayMemories.isRunning)
        {
            yield return new WaitForEndOfFrame(); //displayMemories hasn't started yet, give it a frame
        }
        else
        {
            yield return new WaitUntil(() => displayMemories.isRunning == false);
        }

        // A new instance is stored in Argument so that WaitforArgumentEnd polls this same
        // instance.
        AudioManager.instance.Argument = AudioManager.instance.CreateEventInstance(AudioManager.Events.ArgumentPart2);
        AudioManager.instance.PlayEvent(AudioManager.instance.Argument);

        audioSubtitle.showAudioSub(1, audioSubIndex, audioSubWaitForSeconds, false, string.Empty);
        StartCoroutine(WaitforArgumentEnd());
    }

    public IEnumerator WaitforArgumentEnd()
    {
        if (!AudioManager.instance.IsEventPlaying(AudioManager.instance.Argument))
        {
            yield return new WaitForEndOfFrame();
        }
        else
        {
            yield return new WaitUntil(() => !AudioManager.instance.IsEventPlaying(AudioManager.instance.Argument));
        }

        displayMemories.memoryDisplay(67, false, 0.2f);
        StartCoroutine(WaitForMemory67End());
    }

    public IEnumerator WaitForMemory67End()
    {
        if (!displayMemories.isRunning)
        {
            yield return new WaitForEndOfFrame(); //displayMemories hasn't started yet, give it a frame
        }
        else
        {
            yield return new WaitUntil(() => displayMemories.isRunning == false);
        }

        // Half a second passes between memory 67 ending and the doors unlocking. The door sound is
        // triggered on finalDoor1 only, while both animators play their lounge-to-garden states.
        yield return new WaitForSeconds(0.5f);
        finalDoor1.locked = false;
        finalDoor2.locked = false;

        AudioManager.instance.SendPlayTrigger(finalDoor1.gameObject);
        finalDoor1Anim.Play("Door1-Lounge-Garden");
        finalDoor2Anim.Play("Door2-Lounge-Garden");

        StartCoroutine(increaseLight());
    }

    IEnumerator increaseLight()
    {
        float lerpTime = 0;
        // At 0.35 per second, lerpTime reaches 1 after about 2.9 seconds. Range climbs from 0 to
        // 25, roughly 8.75 per second. A last step past 1 is clamped by Mathf.Lerp to 25.
        while (lerpTime < 1)
        {
            lerpTime += Time.deltaTime * 0.35f;
            gardenLight.range = Mathf.Lerp(0, 25, lerpTime);
            yield return new WaitForEndOfFrame();

        }
    }
}
