/*
 * Once the memory ends, if breakfast has not happened, disables interaction and polls each frame
 * until the memory display is no longer running. It then launches the breakfast rain scene, sets
 * breakfastDone so later ends skip this, and restores interaction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ring : MemoryObject {
    public RainScene rainScene;
    public override void EndInteraction()
    {
        base.EndInteraction();
        if (!rainScene.breakfastDone)
        {
            fpc.canInteract = false;
            StartCoroutine(waitForText());
        }
    }

    public IEnumerator waitForText()
    {
        bool ended = false;
        while (!ended)
        {
            if (!displayMemories.isRunning)
            {
                ended = true;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        rainScene.startRainScene(RainSceneSnippet.BREAKFAST);
        rainScene.breakfastDone = true;
        fpc.canInteract = true;
    }
}
