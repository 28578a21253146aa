/*
 * Sits on the player. Each frame, while the player may interact, casts a ray from the player's
 * camera: an interactable in reach shows its hover label and the hover cursor, and the interact
 * button uses it (a playing commentary bubble is stopped instead); an object with environmental
 * text in reach shows that text. ObjectCooldown blocks interaction for a moment after a close-up.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerDetectAndInteract : MonoBehaviour
{
    public FirstPersonController fpc;
    public Camera playerCamera;
    public TextSizeAndContrast textSizeAndContrast;
    public CursorHoverAnim cursorHoverAnim;

    public bool highContrast;

    public float cooldownTime = 0.5f;
    private bool coolingDown = false;

    private Image crosshair;
    private Sprite normalIcon;

    void Start()
    {
        crosshair = cursorHoverAnim.GetComponent<Image>();
        normalIcon = crosshair.sprite;
    }

    void Update()
    {
        InteractableObject target = null;
        HasEnvironmentalText environmentalText = null;

        //only look for objects while the player may interact
        if (fpc.canInteract && !fpc.pauseMenu.paused && !coolingDown)
        {
            //trigger volumes (rooms, memory and sound triggers) do not hide what stands in them
            RaycastHit hit;
            if (Physics.Raycast(new Ray(playerCamera.transform.position, playerCamera.transform.forward), out hit, 100f, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
            {
                target = hit.collider.GetComponent<InteractableObject>();
                if (target && (!target.canInteractWith || hit.distance > target.individualDetectionDistance))
                {
                    target = null;
                }

                environmentalText = hit.collider.GetComponent<HasEnvironmentalText>();
                if (environmentalText && hit.distance > environmentalText.individualDetectionDistance)
                {
                    environmentalText = null;
                }
            }
        }

        ShowHover(target);
        ShowEnvironmentalText(environmentalText);

        if (target && InputReference.HasPressedInteract())
        {
            CommentaryBubble bubble = target as CommentaryBubble;
            if (bubble && bubble.isPlaying)
            {
                bubble.EndInteraction();
            }
            else
            {
                target.Interact();
            }
        }
    }

    //hover label and cursor
    private void ShowHover(InteractableObject target)
    {
        string label = target && target.showDisplayName ? target.hoverDisplayName : string.Empty;

        SetTexts(textSizeAndContrast.tmpro_detectAndInteract, highContrast ? string.Empty : label);
        SetTexts(textSizeAndContrast.tmpro_detectAndInteractHighlight, highContrast && label != string.Empty ? "<mark=#000000>" + label : string.Empty);

        crosshair.sprite = target ? cursorHoverAnim.hoverIcon : normalIcon;
        cursorHoverAnim.go = target;
    }

    private void ShowEnvironmentalText(HasEnvironmentalText environmentalText)
    {
        string text = environmentalText ? EnvironmentalSubtitles.GetText(environmentalText.textIndex) : string.Empty;

        SetTexts(textSizeAndContrast.tmpro_EnvironmentalSubtitles, text);
        SetTexts(textSizeAndContrast.tmpro_EnvironmentalSubtitlesHighlight, text != string.Empty ? "<mark=#000000>" + text : string.Empty);
    }

    private void SetTexts(List<TextMeshProUGUI> texts, string text)
    {
        foreach (TextMeshProUGUI t in texts)
        {
            t.text = text;
        }
    }

    //blocks interaction for a moment, so the press that ends a close-up does not start it again
    public void ObjectCooldown()
    {
        StartCoroutine(Cooldown());
    }

    private IEnumerator Cooldown()
    {
        coolingDown = true;
        yield return new WaitForSeconds(cooldownTime);
        coolingDown = false;
    }
}
