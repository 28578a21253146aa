/*
 * Plays the ending sequence. Entering the trigger sets the pause flags and slides the player from
 * where they stood to a fixed point over about 3.3 seconds. About 0.33 s in, a camera turn toward
 * lookAtPos starts and lasts about 2.9 s, so it ends just before the slide does. After the slide,
 * a coroutine waits, dissolves the cloud vignette in, holds, switches the scene state to CREDITS,
 * and then fades in the credits UI and a blur together before starting the credits scroll.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class EndGame : InteractableTrigger {

    public FirstPersonController fpc;
    public GameObject lookAtPos;
    public GameObject moveToPos;
    public GameObject credits;
    public BlurOptimized blurScript;
    public EndCreditsScroll endCreditscroll;
    public PauseMenu pauseMenu;
    public List<Image> creditsImages = new List<Image>();
    public List<TextMeshProUGUI> creditsTMPros = new List<TextMeshProUGUI>();
    public Vector3 moveTo;
    public SceneTransitions sceneTransitions;
    public Image cursor;
    public GameObject cloudVignette;
    /// <summary>
    /// Captured once in EnterInteraction; the slide lerps from this fixed start rather than from
    /// the current position, so the player moves at an even speed.
    /// </summary>
    Vector3 startPos = new Vector3 (0f, 0f, 0f);
    
    void Start () {
        moveTo = moveToPos.transform.position;
        // Only the height is overridden, so the player ends up level at 5.5 under moveToPos.
        moveTo.y = 5.5f;
    }

    public override void EnterInteraction(bool loadFromSave)
    {
        // Only paused and focusPaused are set; canPause is left as it was.
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        startPos = fpc.transform.position;
        StartCoroutine (moveTowardsDylan());
    }

    IEnumerator moveTowardsDylan () {
        cursor.enabled = false;
        float i = 0f;
        bool done = false;
        while (i < 1.0f) {
            // At 0.3 per second the slide takes about 3.3 seconds. Once i passes 0.1, about a
            // third of a second in, the local done flag lets the camera turn start exactly once.
            i += Time.deltaTime * 0.3f;
            fpc.gameObject.transform.position = Vector3.Lerp (startPos, moveTo, i);
            if (i > 0.1f && !done) {
                done = true;
                StartCoroutine (lerpLookAtY ());
            }
            yield return new WaitForEndOfFrame ();
        }
        StartCoroutine(fadeInWhiteScreenThenCredits());
    }

    IEnumerator lerpLookAtY () {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera> ().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;
        float i = 0f;

        while (i < 1.0f) {
            i += Time.deltaTime * 0.35f;

            lerpRotation = Quaternion.Lerp (startLerpRotation, lookAtPos.transform.rotation, i);
            fpc.m_MouseLook.ManualRotationUpdate (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame ();
        }
        fpc.m_MouseLook.Init (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform);
    }

    public IEnumerator fadeInWhiteScreenThenCredits(){
        yield return new WaitForSeconds(2.5f);
        // The dissolve is reset to 0 first so the fade always starts from the beginning, whatever
        // value the material held.
        cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount",0);

        float i = 0f;
        while (i < 1f)
        {
            // At 0.2 per second the dissolve takes about 5 seconds, followed by a 6-second hold
            // before the credits.
            i += Time.deltaTime * 0.2f;
            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(0, 1, i));
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(6f);
        // The CREDITS state is applied before the credits object is activated.
        sceneTransitions.SceneState = subSceneState.CREDITS;
        sceneTransitions.UpdateSceneState (sceneTransitions.SceneState);
        credits.SetActive(true);
        blurScript.enabled = true;
        float j = 0f;
        while (j < 1.0f) {
            j += Time.deltaTime * 0.2f;
            foreach (Image I in creditsImages) {
                Color tmpColor = I.color;
                // The image named FadedBackground only reaches alpha 0.13, leaving a faint
                // backdrop; every other listed image fades to fully opaque.
                if (I.gameObject.name != "FadedBackground")
                {
                    tmpColor.a = Mathf.Lerp(0f, 1f, j);
                }
                else
                {
                    tmpColor.a = Mathf.Lerp(0f, 0.13f, j);
                }
                
                I.color = tmpColor;
            }
            foreach (TextMeshProUGUI text in creditsTMPros) {
                Color tmpColor = text.color;
                tmpColor.a = Mathf.Lerp (0f, 1f, j);
                text.color = tmpColor;
            }
            blurScript.blurSize = Mathf.Lerp (0f, 5f, j);
            // Iterations step in whole numbers: 0 until j reaches 0.25, then 1, 2 and 3, and 4
            // only once j reaches 1, because Mathf.Lerp clamps.
            blurScript.blurIterations = Mathf.FloorToInt (Mathf.Lerp (0f, 4f, j));
            yield return new WaitForEndOfFrame ();
        }
        // The blur is switched off once the fade completes, so it only covers the fade-in.
        endCreditscroll.startCredits ();
        blurScript.enabled = false;
    }
}
