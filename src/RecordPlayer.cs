/*
 * Interacting starts the first lounge part: it disables further interaction, fades in the part 1
 * objects, marks them done and runs the grey fade on every object sharing this object's tag.
 */
using UnityEngine;

public class RecordPlayer : MemoryObject
{
    public Lounge lounge;

    override
    public void Interact()
    {
        canInteractWith = false;
        lounge.fadeInObjectsPt1();
        lounge.part1Done = true;
        fadeMaterials = GameObject.FindGameObjectsWithTag(this.gameObject.tag);

        foreach (GameObject fadeObj in fadeMaterials)
        {
            if (fadeObj.GetComponent<FadeToGrey>())
                fadeObj.GetComponent<FadeToGrey>().StartFade(fadeObj.GetComponent<FadeToGrey>().rate);
        }

        // A new music instance is created on each interaction and stored on AudioManager before it
        // plays.
        AudioManager.instance.LoungeRecordPlayerMusic = AudioManager.instance.CreateEventInstance(AudioManager.Events.LoungeRecordPlayerMusic);
        AudioManager.instance.PlayEvent(AudioManager.instance.LoungeRecordPlayerMusic);
    }
}
