/*
 * Plays a memory section's voice-over through the audio manager, returning its out value and
 * keeping the FMOD result in a field.
 */
using UnityEngine;
using FMODUnity;

public class VoiceOver : MonoBehaviour
{
    FMOD.RESULT errorMessage;
    public int PlayVOClip(int memoryIndex, int sectionIndex)
    {
        int returnVal;
       errorMessage =  AudioManager.instance.PlayVOClip(memoryIndex, sectionIndex, out returnVal);
        return returnVal;

    }
}
