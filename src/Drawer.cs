/*
 * Slides a drawer in and out along one local axis and gates the items inside it. Whether the
 * drawer is open is read from hoverDisplayName: the default label means closed and the
 * closeDrawerStringInt label means open. Interact swaps that label at once and starts the motion
 * coroutine. Clicks are ignored until the motion finishes, and then each object in the inside list
 * is made interactable after opening or non-interactable after closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drawer : InteractableObject {

    public int closeDrawerStringInt;


    public Transform drawer;
    /// <summary>
    /// Accepts "x", "y" or "z". Any other value leaves the drawer still but still flips the label
    /// and the contents' interactability.
    /// </summary>
    public string axis = "x";
    /// <summary>
    /// Distance moved in local units: added on opening and subtracted on closing.
    /// </summary>
    public float offset;

    
    public FMODUnity.StudioEventEmitter openDrawerSound;
    public FMODUnity.StudioEventEmitter closeDrawerSound;

    private bool canClickOnDrawer = true;

    /// <summary>
    /// Objects whose canInteractWith follows the drawer's open state once each motion completes.
    /// </summary>
    public List<InteractableObject> interactableObjectInsideDrawer = new List<InteractableObject>();


    public override void Interact()
    {
        // A label matching neither text makes both branches fail, so the drawer then ignores
        // clicks.
        if(hoverDisplayName == HoverUI.GetText(hoverUIIndex) && canClickOnDrawer)
        {
            openDrawerSound.Play();
            StartCoroutine(openDrawer(offset, true));
            hoverDisplayName = HoverUI.GetText(closeDrawerStringInt);
        }
        else if(hoverDisplayName == HoverUI.GetText(closeDrawerStringInt) && canClickOnDrawer)
        {
            closeDrawerSound.Play();
            StartCoroutine(openDrawer(offset, false));
            hoverDisplayName = HoverUI.GetText(hoverUIIndex);
        }
    }

    /// <summary>
    /// Starts from the current local position and moves by a relative to it. With offset 0.3 on
    /// "z", a drawer at z 0 ends at 0.3 and returns to 0.
    /// </summary>
    private IEnumerator openDrawer(float a, bool open)
    {
        float i = 0f;

        Vector3 startPos = new Vector3(0f, 0f, 0f);
        Vector3 endPos = new Vector3(0f, 0f, 0f);

        if(open)
        {
            startPos = new Vector3(drawer.transform.localPosition.x, drawer.transform.localPosition.y, drawer.transform.localPosition.z);
            endPos = new Vector3(drawer.transform.localPosition.x, drawer.transform.localPosition.y, drawer.transform.localPosition.z);
            if (axis == "x")
            {
                endPos.x += a;
            }
            else if (axis == "y")
            {
                endPos.y += a;
            }
            else if (axis == "z")
            {
                endPos.z += a;
            }
        }
        else
        {
            startPos = new Vector3(drawer.transform.localPosition.x, drawer.transform.localPosition.y, drawer.transform.localPosition.z);
            endPos = new Vector3(drawer.transform.localPosition.x, drawer.transform.localPosition.y, drawer.transform.localPosition.z);
            if (axis == "x")
            {
                endPos.x -= a;
            }
            else if (axis == "y")
            {
                endPos.y -= a;
            }
            else if (axis == "z")
            {
                endPos.z -= a;
            }
        }

        canClickOnDrawer = false;

        // Progress grows by deltaTime, so each slide takes about one second. Vector3.Lerp clamps
        // the overshooting last step onto endPos.
        while (i < 1)
        {
            i += Time.deltaTime * 1f;
            drawer.transform.localPosition = Vector3.Lerp(startPos, endPos, i);
            yield return new WaitForEndOfFrame();
        }

        // Clicks are re-enabled before the contents are updated, both in the same frame.
        canClickOnDrawer = true;

        if(interactableObjectInsideDrawer != null)
        {
            if(open)
            {
                foreach(InteractableObject io in interactableObjectInsideDrawer)
                {
                    io.canInteractWith = true;
                }
            }
            else
            {
                foreach (InteractableObject io in interactableObjectInsideDrawer)
                {
                    io.canInteractWith = false;
                }
            }
        }
    }

}
