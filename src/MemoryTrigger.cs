/*
 * Shared behaviour for memory triggers. On the first entry it shows subtitles and a memory, then
 * runs every scene-specific branch whose inspector flag is set, and several can apply at once.
 * loadFromSave separates a live entry from a replay during restore: a replay delays the subtitle
 * and skips memory display, and some branches skip their saves or deactivation. The done flag
 * makes entry one-shot, except for black-hole-rug memories, which stay re-enterable to step
 * through consecutive memories. When exit actions are on, leaving saves the trigger by name and
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class MemoryTrigger : InteractableTrigger
{
    [Header("General: Memory Trigger")]
    public List<int> memoryToDisplayList = new List<int>();
    public int memoryToDisplay;
    public DisplayMemories_FPC displayMemories;
    public bool done;
    public AudioSubManager audioSubtitle;
    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public bool condition;
    public string audioSubCondition = string.Empty;
    public int subBox = 1;
    
    [Header("Specific: Dylan, Are You Here?")]
    public bool dylanAreYouHere;
    public GameObject bathroomConfusionTrigger;

    [Header("Specific: Tap running hallucination")]
    public bool tapRunningHallucination;
    public DoorAnimated bathroomDoor;
    public GameObject tapRunningAudio;
    public GameObject tapRunningOffTrigger;
    public MemoryObject pillbox;

    [Header("Specific: Tap running hallucination off")]
    public bool tapRunningOff;
    public RainScene rainScene;
    public FirstPersonController fpc;
    public GameObject goBackTrigger;

    [Header("Specific: Black hole rug")]
    public bool blackHoleRug;
    public BlackHoleRug bhr;
    public GameObject goBack;
    public DoorSlidey loungeDoor;
    
    [Header("Specific: Black hole rug memories")]
    public bool blackHoleRugMemories;
    public int memory1, memory2, memory3;
    /// <summary>
    /// counter holds the memory number shown on each rug-memories entry. It starts at memory1 and
    /// rises by one per display up to memory1 + 2; for example, memory1 = 40 shows 40, 41, 42, then
    /// 42 again.
    /// </summary>
    int counter;
    public AudioSubVoicemail mariaVoicemail;

    [Header("Specific: 70s End Dialogue")]
    public bool end70s;
    public MemoryRain memoryRain;

    [Header("Specific: Radio")]
    public bool radioTrigger;
    public GameObject radio;
    public GameObject radioAudio;
    public GameObject radioPostits;
    public DoorAnimated kitchenDoor;

    [Header("Specific: Garden")]
    public ParticleSystem rainPS;
    public SkyboxEffect clouds;
    int memoryCounter;

    void Start () {
        // With memory1 at 0 or below, counter stays 0.
        if (memory1 > 0) {
            counter = memory1;
        }
    }

    public override void EnterInteraction(bool loadFromSave)
    {
        if (!done)
        {
            // On restore, playAudioSub shows the subtitle after 0.2 s and then deactivates this
            // trigger; a live entry shows it straight away.
            if (audioSubtitle && loadFromSave)
            {
                StartCoroutine(playAudioSub());
            }
            else if (audioSubtitle)
            {
                audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds, condition, audioSubCondition);
            }

            // Rug memories leave done false so that each new entry can show the next memory.
            if (!blackHoleRugMemories)
            {
                done = true;
            }
            if (!loadFromSave)
            {
                if (memoryToDisplayList != null && memoryToDisplayList.Count > 0)
                {
                    displayMemories.memoryDisplay(memoryToDisplayList[memoryCounter], true, 0.2f);
                    if (memoryCounter < 2) memoryCounter++;
                }
                else if (memoryToDisplay != 0)
                {
                    displayMemories.memoryDisplay(memoryToDisplay, true, 0.2f);
                    // Memory number 70 also starts WaitForFinalDialogueEnd, which winds the scene
                    // down after that dialogue finishes.
                    if (memoryToDisplay == 70)
                    {
                        StartCoroutine(WaitForFinalDialogueEnd());
                    }
                }
            }
            if (dylanAreYouHere)
            {
                bathroomConfusionTrigger.GetComponent<SphereCollider>().enabled = true;
            }
            if (tapRunningHallucination)
            {
                bathroomDoor.openMe = true;
                tapRunningOffTrigger.SetActive(true);
                AudioManager.instance.SendPlayTrigger(tapRunningAudio);
                pillbox.canInteractWith = false;
            }

            if (tapRunningOff)
            {
                goBackTrigger.SetActive(false);
                // The rug snapshot and event are only stopped if the rug event is still playing,
                // and both are allowed to fade out.
                if (AudioManager.instance.IsEventPlaying(AudioManager.instance.BlackHoleRug))
                {
                    AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.BlackHoleRug).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                    AudioManager.instance.StopEventInstance(AudioManager.Events.BlackHoleRug, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, false);
                }
                GetComponent<StopOnTrigger>().stopAudio(false);
                rainScene.tapOffWhileMariaTalking = true;
                // The coroutine runs on rainScene, so it is tied to that object rather than to
                // this trigger. It is skipped on restore or once snippet two is done.
                if (!loadFromSave && !rainScene.rainTwoDone)
                {
                    rainScene.StartCoroutine(rainScene.waitForTextToEnd(RainSceneSnippet.TWO));
                }
                audioSubtitle.tapRunning = true;
            }

            if (blackHoleRug)
            {
                goBack.GetComponent<GoBack>().turnOffGoBack = true;
                goBack.GetComponent<GoBack>().ExitInteraction();
                loungeDoor.canInteractWith = true;
                bhr.running = false;
                bhr.rug.material.shader = bhr.fadeToGreyLit;
                bhr.rug.material.SetFloat("_Cutoff", 0);
                AudioManager.instance.StopEventInstance(AudioManager.instance.BlackHoleRug, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);
            }
            if (blackHoleRugMemories)
            {
                // While the voicemail is still talking, an entry shows nothing and counter does
                // not advance, so the same memory waits for the next entry.
                if (!mariaVoicemail.mariaTalking)
                {
                    displayMemories.memoryDisplay(counter, false, 0.2f);
                    if (counter < (memory1 + 2)) {
                        counter++;
                    }
                }
            }
            if (radioTrigger) {
                if (!loadFromSave) {
                    // Only a live entry records the flashback save at the player's position.
                    SaveManager.Save_70sFlashback (fpc.transform.position, 1);
                }
                radio.SetActive (true);
                radioPostits.SetActive (true);
                kitchenDoor.openMe = true;
                // The emitter is looked up by tag on each entry, replacing whatever radioAudio
                // held.
                radioAudio = GameObject.FindGameObjectWithTag ("TAGRadioAudioEmitter");
                AudioManager.instance.Radio = AudioManager.instance.SendPlayTrigger (radioAudio);
                // A live entry hides the trigger once the radio has started; on restore it stays
                // active.
                if (!loadFromSave) {
                    gameObject.SetActive (false);
                }
            }


        }
    }

    public IEnumerator playAudioSub()
    {
        yield return new WaitForSeconds(0.2f);
        audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds, condition, audioSubCondition);
        gameObject.SetActive(false);
    }

    public override void ExitInteraction()
    {
        // The flag is checked again here so that a direct call still does nothing when exit
        // actions are off.
        if (hasExitAction)
        {
            SaveManager.Save_MemoryTriggers (name);
            gameObject.SetActive(false);
        }
    }

    IEnumerator WaitForFinalDialogueEnd()
    {
        // If the dialogue has not started yet, this waits a frame and then until it does. Without
        // that wait, the stop check below would pass at once.
        if (!AudioManager.instance.IsEventPlaying(AudioManager.Events.FinalDialogue))
        {
            yield return new WaitForEndOfFrame();
            // the memory's text starts the dialogue part-way through fading in its first section
            yield return new WaitUntil(() => AudioManager.instance.IsEventPlaying(AudioManager.Events.FinalDialogue));
        }

        yield return new WaitUntil(() => !AudioManager.instance.IsEventPlaying(AudioManager.Events.FinalDialogue));
        // Once the dialogue ends, ambience and SFX fade out, the rain particles freeze in place
        // and the clouds stop.
        AudioManager.instance.StopAmbience(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        AudioManager.instance.StopSFX(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        rainPS.Pause();
        clouds.run = false;
    }

}
