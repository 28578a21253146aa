/*
 * Starts the lounge sequence the first time the player enters this trigger. The hallway is sealed,
 * darkened and silenced, the lounge lights come on, and the clock moves to the lounge time on day
 * five. An argument audio event then plays with subtitles. PostArgumentOne is the follow-up that
 * lets the record player be used.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;

public class LoungeBegin : MonoBehaviour
{
    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public AudioSubManager audioSubtitle;
    public int subBox = 1;

    public DoorSlidey loungeDoor;              //close hallway door and lock
    public List<GameObject> hallwayLights;      //turn off hallway light
    public Lightswitch_Cord loungeLight;        //lounge lights on        
    public LightingCycles lc;                   //change time
    public List<MemoryRain> hallwayRain;
    public GameObject blockWall;                //closes off hallway
    public List<GameObject> loungeTriggers;
    public RecordPlayer recordPlayer;
    public StudioEventEmitter emitter;         //argument
    public GameObject fire;
    public GameObject preLounge;

    /// <summary>
    /// Set once, either by this trigger or by a linked one, so the sequence cannot run twice.
    /// </summary>
    bool done = false;
    
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player") && done == false)
        {
            done = true;
            // Marks every linked LoungeBegin done, so whichever one the player touches first is
            // the only one that runs.
            if (loungeBegins.Count > 0)
            {
                for (int i = 0; i < loungeBegins.Count; i++)
                {
                    loungeBegins[i].done = true;
                }
            }
            loungeBegin();
        }
    }

    public List<LoungeBegin> loungeBegins = new List<LoungeBegin>();

    public void loungeBegin()
    {
        loungeDoor.closeMe = true;
        loungeDoor.canInteractWith = false;
        loungeDoor.lockedNoText = true;

        foreach(GameObject light in hallwayLights) 
        {
            light.SetActive(false);
        }

        foreach(MemoryRain memoryRain in hallwayRain) 
        {
            // Stop(true) also stops child particle systems; the rain objects are deactivated
            // further down.
            memoryRain.GetComponent<ParticleSystem>().Stop(true);
        }

        blockWall.SetActive(true);

        AudioManager.instance.StopEventInstance(AudioManager.instance.HallwayMusic, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);

        foreach (MemoryRain memoryRain in hallwayRain)
        {
            memoryRain.gameObject.SetActive(false);
        }

        preLounge.SetActive(false);
        
        loungeLight.TurnOnLights();

        lc.convertAndSetTime(TimeDate.loungeHour, TimeDate.loungeMinute, TimeDate.dayFive_16, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();

        foreach (GameObject loungeTrigger in loungeTriggers)
        {
            loungeTrigger.gameObject.SetActive(false);
        }

        //activate argument
        emitter.Play();
        // The playing instance is handed to AudioManager before its wait coroutine starts, and
        // that coroutine runs on this component.
        AudioManager.instance.Argument = emitter.EventInstance;
        StartCoroutine(AudioManager.instance.WaitForEndArgumentPartOne());

        // Subtitles are shown in box 1 with no extra event string.
        audioSubtitle.showAudioSub(1, audioSubIndex, audioSubWaitForSeconds, false, string.Empty);

        fire.SetActive(true);
    }

    public void PostArgumentOne()
    {
        recordPlayer.canInteractWith = true;
    }

}
