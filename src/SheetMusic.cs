/*
 * Ending this memory fades in the lounge part 2 objects, but only if part 2 has not run yet.
 */
using UnityEngine;

public class SheetMusic : MemoryObject {
    public Lounge lounge;

    public override void EndInteraction()
    {
        base.EndInteraction();
        if (!lounge.part2Done)
        {
            lounge.fadeInObjectsPt2();
            lounge.part2Done = true;
        }
    }
}
