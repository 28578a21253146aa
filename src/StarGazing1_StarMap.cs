/*
 * Pulls the player to the star map on interaction. Pausing is locked, Update slides the player
 * toward moveToPos, and a coroutine turns the camera toward lookAtPos. It then zooms the field of
 * view with a cloud vignette, saves, and switches the scene state to STARGAZING1. EndInteraction
 * starts fades on every object that shares this object's tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarGazing1_StarMap : MemoryObject
{
    public GameObject moveToPos;
    public GameObject lookAtPos;
    private Vector3 moveTo = new Vector3(0, 0, 0);
    public Vector3 lookAt = new Vector3(0, 0, 0);
    public bool movePlayer = false;

    //vignette
    public AnimationCurve cloudVignetteCurveIn;
    public Material cloudVignette;


    // Update is called once per frame
    void Update()
    {

        if (movePlayer == true)
        {
            // The player moves at 2 units per second and stops once within 0.1 units of moveTo.
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, moveTo, 2.0f * Time.deltaTime); 

            if (Vector3.Distance(fpc.gameObject.transform.position, moveTo) < 0.1f)
            {
                movePlayer = false;
            }
        }
    }
    public override void Interact()
    {
        PullPlayerToMap();
        // Unlike the base class, this Interact only starts the pull and sets forceQuit on
        // displayMemories.
        interacted = true;
        displayMemories.forceQuit = true;
    }

    public override void EndInteraction()
    {
        fadeMaterials = GameObject.FindGameObjectsWithTag(this.gameObject.tag);
        foreach (GameObject fadeMat in fadeMaterials)
        {
            if (fadeMat.GetComponent<FadeToGrey>())
            {
                fadeMat.GetComponent<FadeToGrey>().StartFade(fadeMat.GetComponent<FadeToGrey>().rate);
            }
        }
    }

    //use this stuff because pulToMap will cause us to be within trigger door, so it will instantly close door before player has chance to enter
    //plus is causes timing issues when losing control of player

    public void PullPlayerToMap()
    {
        // Height comes from the player, not from moveToPos, so only x and z change during the
        // pull.
        moveTo = new Vector3(moveToPos.transform.position.x, fpc.transform.position.y, moveToPos.transform.position.z);

        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;

        movePlayer = true;
        StartCoroutine(lerpLookAtY());
    }

    IEnumerator lerpLookAtY()
    {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;

        float lerpTime = 0;
        while (lerpTime < 1)
        {
            // At 0.75 per second the turn takes about 1.33 seconds. ManualRotationUpdate gets the
            // pitch and yaw of the blended rotation each frame.
            lerpTime += Time.deltaTime * 0.75f;
            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAtPos.transform.rotation, lerpTime);

            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame();

        }

        // Re-initialising here makes later mouse look start from the angle the turn reached.
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
        cursor.enabled = false;

        {
            float zoomTime = 0;

            int startFov = 65;
            int endFov = 24;
            while (zoomTime < 1)
            {
                // At 0.4 per second the zoom from 65 to 24 degrees takes about 2.5 seconds, about
                // 16.4 degrees a second. The curve maps the same 0 to 1 onto _DissolveAmount.
                zoomTime += Time.deltaTime * 0.4f;
                fpcCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(startFov, endFov, zoomTime);
                cloudVignette.SetFloat("_DissolveAmount", cloudVignetteCurveIn.Evaluate(zoomTime));
                yield return new WaitForEndOfFrame();
            }
            SaveManager.Save_StarmapScene(fpc.transform.position, 1);

            // Whichever subtitle box is showing is hidden before the scene state changes, checking
            // the top box first.
            if (audioSubtitle)
            {
                if (audioSubtitle.subtitleBox0Showing)
                {
                    audioSubtitle.subBoxTop.SetActive(false);
                }
                else if (audioSubtitle.subtitleBox1Showing)
                {
                    audioSubtitle.subBoxBottom.SetActive(false);
                }
            }

            sceneTransitions.SceneState = subSceneState.STARGAZING1;
            sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
        }
    }


}
