/*
 * Drives the end of the argument. When the interaction ends, the lounge doors are closed and
 * locked. Once displayMemories stops, the argument clip plays. After the clip, memory 16 is shown,
 * and when that ends the final doors unlock and open and the rain effects start. Update polls
 * these flags every frame, and each flag makes its stage run only once.
 */
using UnityEngine;

public class ArgumentEnd : MemoryObject
{
    public AudioSource audioSource;
    public AudioClip argument;
    public DoorAnimated finalDoor1;
    public DoorAnimated finalDoor2;
    public DoorAnimated loungeDoor1;
    public DoorAnimated loungeDoor2;

    public RainTexture rainTex;
    public ParticleSystem particle;

    bool started = false;
    bool memoryDone = false;
    bool stop;
    bool argumentDone = false;

    public override void EndInteraction()
    {
        base.EndInteraction();
        started = true;
        loungeDoor1.closeMe = true;
        loungeDoor2.closeMe = true;
        loungeDoor1.locked = true;
        loungeDoor2.locked = true;
    }

    private void Update()
    {
        if (pauseMenu.paused && rendCamera != null && rendCamera.enabled == true)
        {
            ScreenControl(rendCamera);
        }
        // argumentDone guards this, so it runs once, and only after displayMemories has stopped
        // running.
        if (started && !displayMemories.isRunning && !argumentDone)
        {
            audioSource.clip = argument;
            if(!audioSource.isPlaying)
            {
                audioSource.PlayOneShot(argument);
            }

            argumentDone = true;
        }

        // argumentDone is set in the same frame the clip starts, so this branch waits for
        // isPlaying to turn false.
        if (started && !audioSource.isPlaying && argumentDone)
        {

            if (!memoryDone)
            {
                displayMemories.memoryDisplay(16, true, 0.2f);
                memoryDone = true;
            }
            if (!displayMemories.isRunning && !stop)
            {
                stop = true;
                finalDoor1.locked = false;
                finalDoor2.locked = false;
                finalDoor1.openMe = true;
                finalDoor2.openMe = true;
                rainTex.startEffect = true;
                particle.Play();
            }
        }
    }
}
