/*
 * Plays a subtitle sequence the first time a Player-tagged collider enters this trigger, passing
 * its indexes, waits, box and condition to AudioSubManager. done blocks later entries, and nothing
 * happens unless a manager is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowAudioSub : MonoBehaviour
{
    public AudioSubManager audioSubtitle;
    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();

    public bool condition;
    public string audioSubCondition = string.Empty;

    public int subBox = 1;

    bool done;

    void OnTriggerEnter(Collider other)
    {
        if (audioSubtitle &&
            other.gameObject.CompareTag("Player") && !done)
        {
            done = true;

            audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds, condition, audioSubCondition);
        }
    }
}
