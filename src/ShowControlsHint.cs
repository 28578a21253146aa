/*
 * Shows the controls hints at the start of play and hides them as soon as the player gives input.
 * StartupSettings starts the showControls coroutine. After half a second it begins listening, and
 * after another half second it fades the hints in if no input has come yet. OnGUI then checks each
 * GUI event, plus keyboard, mouse, joystick and Rewired axes, and once input is seen it marks the
 * hint complete and fades it out through UIHints.
 */
using System.Collections;
using UnityEngine;
using Rewired;

public class ShowControlsHint : MonoBehaviour
{
    public bool complete;
    public UIHints uiHints;
    private bool waitingToMove;
    /// <summary>
    /// When true, look-axis movement alone does not dismiss the hints.
    /// </summary>
    private bool firstTimePlayingGame = true;

    public void OnGUI()
    {
        Event e = Event.current;

        // Input that arrives before showControls sets waitingToMove is ignored.
        if (waitingToMove)
        {
            if (isMouseKeyboard(e, firstTimePlayingGame) || isControllerInput(firstTimePlayingGame))
            {
                waitingToMove = false;
                complete = true;

                if (uiHints.controlsHintsFullyFadedIn)
                {
                    uiHints.FadeOutControlsHints(true);
                }
            }
        }

        // Handles input that arrived while the hints were still fading in: once UIHints reports
        // them fully faded in and still visible, they are faded out here.
        if (!waitingToMove && complete == true && uiHints.controlsHintsFullyFadedIn == true)
        {
            if (uiHints.controlsImage.color.a > 0)
            {
                uiHints.FadeOutControlsHints(true);
            }

        }
    }

    public IEnumerator showControls(bool firstTime)
    {
        firstTimePlayingGame = firstTime;

        yield return new WaitForSeconds(0.5f);

        waitingToMove = true;

        yield return new WaitForSeconds(0.5f);
        // If the player gave input during the second half-second, waitingToMove is already false
        // and the hints never appear; hints that are already visible are not faded in again.
        if (waitingToMove && uiHints != false && uiHints.controlsImage.color.a == 0)
        {
            uiHints.FadeInControlsHints();
        }
    }

    public bool isMouseKeyboard (Event e, bool firstTime)
    {
        // Any key or mouse GUI event counts, whatever the key or button.
        if (e != null && (e.isKey || e.isMouse))
        {
            return true;
        }
        else if (!firstTime && (InputReference.player.GetAxis(InputReference.LookHorizontal) != 0 || InputReference.player.GetAxis(InputReference.LookVertical) != 0))
        {
            return true;
        }

        return false;
    }

    public bool isControllerInput (bool firstTime)
    {
        // Legacy Input buttons 0 to 19 of the first joystick; the movement and look axes below
        // come from the Rewired player.
        if (Input.GetKey(KeyCode.Joystick1Button0) || Input.GetKey(KeyCode.Joystick1Button1) || Input.GetKey(KeyCode.Joystick1Button2) || Input.GetKey(KeyCode.Joystick1Button3) || Input.GetKey(KeyCode.Joystick1Button4) ||
            Input.GetKey(KeyCode.Joystick1Button5) || Input.GetKey(KeyCode.Joystick1Button6) || Input.GetKey(KeyCode.Joystick1Button7) || Input.GetKey(KeyCode.Joystick1Button8) || Input.GetKey(KeyCode.Joystick1Button9) ||
            Input.GetKey(KeyCode.Joystick1Button10) || Input.GetKey(KeyCode.Joystick1Button11) || Input.GetKey(KeyCode.Joystick1Button12) || Input.GetKey(KeyCode.Joystick1Button13) || Input.GetKey(KeyCode.Joystick1Button14) ||
            Input.GetKey(KeyCode.Joystick1Button15) || Input.GetKey(KeyCode.Joystick1Button16) || Input.GetKey(KeyCode.Joystick1Button17) || Input.GetKey(KeyCode.Joystick1Button18) || Input.GetKey(KeyCode.Joystick1Button19))
        {
            return true;
        }
        else if (InputReference.player.GetAxis(InputReference.HorizontalMovement) != 0 || InputReference.player.GetAxis(InputReference.VerticalMovement) != 0)
        {
            return true;
        }
        else if (!firstTime && (InputReference.player.GetAxis(InputReference.LookHorizontal) != 0 || InputReference.player.GetAxis(InputReference.LookVertical) != 0))
        {
            return true;
        }
        return false;
    }
}
