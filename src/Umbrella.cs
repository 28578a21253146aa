/*
 * Ends the umbrella memory's interaction. Until the first rain scene has played, it blocks
 * interaction, waits for the memory display to stop running, and then starts rain snippet ONE
 * unless bathroom confusion has already begun. Interaction is restored in either case.
 */
using System.Collections;
using UnityEngine;

public class Umbrella : MemoryObject {
    public RainScene rainScene;
    public MemoryObject postIt;
    public BathroomConfusion bathroomConfusion;

    public override void EndInteraction () {
        base.EndInteraction ();
        if (!rainScene.rainOneDone) {
            fpc.canInteract = false;
            StartCoroutine (waitForText ());
        }
    }

    public IEnumerator waitForText () {
        bool ended = false;
        while (!ended) {
            if (!displayMemories.isRunning) {
                ended = true;
                break;
            }
            yield return new WaitForEndOfFrame ();
        }
        if (!bathroomConfusion.bathroomConfusionHasStarted) {
            rainScene.startRainScene (RainSceneSnippet.ONE);
            rainScene.rainOneDone = true;
        }
        fpc.canInteract = true;
    }
}
