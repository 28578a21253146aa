/*
 * Concert programme object. While it is held, Interact sets the Programme3D FMOD event's
 * ProgrammeLoop parameter to 1. On release, if that event is still playing, it shows a memory and
 * a subtitle sequence. BeginDylanTheme opens the door, saves progress and starts the 3D audio at
 * audioTarget.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConcertProgramme : MemoryObject
{
    public int concertProgrammeMemoryInt;

    public AudioSubManager audioSubManager;

    public DoorAnimated door;


    public List<int> audioSubIndexProgramme = new List<int>();
    public List<int> audioSubWaitForSecondsProgramme = new List<int>();

    public GameObject audioTarget;
    public override void Interact()
    {
        base.Interact();
        if (AudioManager.instance.GetEventInstance(AudioManager.Events.Programme3D).hasHandle())
            AudioManager.instance.GetEventInstance(AudioManager.Events.Programme3D).setParameterValue("ProgrammeLoop", 1);
    }
    public override void EndInteraction()
    {
        base.EndInteraction();
        // ps is read only after hasHandle confirms the instance exists. Any state but STOPPED,
        // including starting or stopping, counts as still playing.
        FMOD.Studio.PLAYBACK_STATE ps;
        if (AudioManager.instance.GetEventInstance(AudioManager.Events.Programme3D).hasHandle())
        {
            AudioManager.instance.GetEventInstance(AudioManager.Events.Programme3D).getPlaybackState(out ps);
            if (ps != FMOD.Studio.PLAYBACK_STATE.STOPPED)
            {
                displayMemories.memoryDisplay(concertProgrammeMemoryInt, true, 0.2f);
                // The programme subtitles use their own index and wait lists, separate from the
                // audioSubIndex lists used for the theme.
                audioSubManager.showAudioSub(1, audioSubIndexProgramme, audioSubWaitForSecondsProgramme, false, string.Empty);
            }
        }
    }

    public void BeginDylanTheme(bool openedDoor)
    {
        if (!door.isOpen)
        {
            door.openMe = true;
        }

        SaveManager.Save_DylanThemeMasterBedroom(fpc.transform.position, 1);
        AudioManager.instance.Programme3d = AudioManager.instance.SendPlayTrigger(audioTarget);
        // The theme subtitles and the dylanTheme flag are set only when the caller passes true.
        // The door, save and audio happen either way.
        if (openedDoor)
        {
            audioSubManager.dylanTheme = true;
            audioSubManager.showAudioSub(1, audioSubIndex, audioSubWaitForSeconds, false, string.Empty);
        }
    }
}
