/*
 * When the memory interaction ends and lounge part 2 has not run yet, marks it done, fades in the
 * part 2 objects and runs the grey fade on every object sharing this object's tag; later ends add
 * nothing.
 */
using UnityEngine;

public class RemembranceCard : MemoryObject {
    public DoorAnimated finalDoor1;
    public DoorAnimated finalDoor2;
    public Lounge lounge;

    public override void EndInteraction()
    {
        base.EndInteraction();
        if (!lounge.part2Done)
        {
            lounge.part2Done = true;
            lounge.fadeInObjectsPt2();

            fadeMaterials = GameObject.FindGameObjectsWithTag(this.gameObject.tag);

            foreach (GameObject fadeObj in fadeMaterials)
            {
                if (fadeObj.GetComponent<FadeToGrey>())
                    fadeObj.GetComponent<FadeToGrey>().StartFade(fadeObj.GetComponent<FadeToGrey>().rate);
            }
        }
    }
}
