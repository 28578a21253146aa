/*
 * Base class for objects the player can aim at and use. Subclasses override Interact and
 * EndInteraction, and Awake fills the hover label from HoverUI by index when showDisplayName is
 * set.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    public string hoverDisplayName;

    public int hoverUIIndex;
    public float baseEmitStrength;

    [Header("General: Interactable Object")]
    public bool showDisplayName = true;
    public bool canInteractWith = true;

    public float individualDetectionDistance = 7f;

    public void Awake()
    {
        if (showDisplayName)
        {
            hoverDisplayName = HoverUI.GetText(hoverUIIndex);
        }
    }

    public virtual void Interact()
    {
    }

    public virtual void EndInteraction()
    {
    }
}
