/*
 * While canClickAgain holds, interaction shows the memory (index above zero only), restarts the
 * click timer, sets interacted and triggers the player's cooldown.
 */
using UnityEngine;
using FMODUnity;

public class ChristmasTree : MemoryObject
{
    public override void Interact()
    {
        if (canClickAgain == true)
        {
            if (memoryIndex > 0)
            {
                displayMemories.memoryDisplay(memoryIndex, false, 0.2f);
            }
            StartCoroutine(clickAgain());
            interacted = true;
            fpc.GetComponent<PlayerDetectAndInteract>().ObjectCooldown();
        }
    }
}
