/*
 * Base class for trigger volumes. Unity's collider callbacks pass only objects tagged Player on to
 * overridable enter, stay and exit hooks, each gated by its own flag. Enter passes false, which
 * marks a live entry rather than a restore.
 */
using UnityEngine;

public class InteractableTrigger : MonoBehaviour
{
    [Header("General: Interactable Trigger")]
    public bool hasEnterAction;
    public bool hasStayAction;
    public bool hasExitAction;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && hasEnterAction)
        {
            EnterInteraction(false);
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Player") && hasStayAction)
        {
            StayInteraction();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player") && hasExitAction)
        {
            ExitInteraction();
        }
    }

    public virtual void EnterInteraction(bool loadFromSave)
    {

    }
    public virtual void StayInteraction()
    {

    }
    public virtual void ExitInteraction()
    {

    }
}
