/*
 * Runs the telescope sequence. The first Interact pulls the player to moveToPos and turns the
 * camera to lookAtPos. Once both finish, Update starts telescope(), which fades the painting and
 * calls Interact again, now reaching base.Interact. The player rotates the object until its z
 * angle is within 5 degrees of 0, or until EndInteraction fires, and then lerpTelescopeToCentre
 * blends it to a fixed rotation. Afterwards the object scales up fivefold, fades, saves progress
 * and switches the scene state to STARGAZING2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarGazing2_Telescope : MemoryObject
{

    [Header("Telescope")]
    public GameObject starMapOverlay;
    public GameObject moveToPos;
    public GameObject lookAtPos;
    private Vector3 moveTo = new Vector3(0, 0, 0);
    public Vector3 lookAt = new Vector3(0, 0, 0);
    public bool movePlayer = false;
    bool interactFirstTime = true;

    //star rotation
    bool telescopeRotatingStarted = false;


    //paintings before telescopw
    public FadeToGrey painting;

    // Update is called once per frame
    void Update()
    {

        if (movePlayer == true)
        {
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position,
                moveTo, Time.deltaTime * 2.0f);

            // Both checks are needed: the player must be within 0.1 units and the camera turn must
            // be finished, so telescope() never starts mid-turn.
            if (Vector3.Distance(fpc.gameObject.transform.position, moveTo) < 0.1f && lookAtYDone)
            {
                movePlayer = false;
                lookAtYDone = false;

                StartCoroutine(telescope());

            }
        }

        if (telescopeRotatingStarted && !rotatedToFront)
        {
            // localEulerAngles.z lies between 0 and 360, so together the two tests mean within 5
            // degrees of 0. For example, 357 or 3 passes, but 10 does not.
            if (objectCamera.transform.localEulerAngles.z > 355 || objectCamera.transform.localEulerAngles.z < 5)
            {
                rotatedToFront = true;
                uiHints.FadeOutHints(canReturnToMainGame, hasSubtitle, canRotate, false, false, false);
                StartCoroutine(lerpTelescopeToCentre(objectCamera.transform.localEulerAngles));
            }
        }

        if (pauseMenu.paused && rendCamera != null && rendCamera.enabled == true)
        {
            ScreenControl(rendCamera);
        }

    }

    public override void Interact()
    {
        // telescope() clears interactFirstTime before calling Interact, so that second call goes
        // to base.Interact.
        if (interactFirstTime)
        {
            PullPlayerToMap();
            interacted = true;
            displayMemories.forceQuit = true;
        }
        else
        {
            base.Interact();
        }
    }

    public override void EndInteraction()
    {
        // Setting rotatedToFront here also keeps Update from starting a second lerp toward the
        // centre.
        rotatedToFront = true;
        uiHints.FadeOutHints(canReturnToMainGame, hasSubtitle, canRotate, false, false, false);
        StartCoroutine(lerpTelescopeToCentre(objectCamera.transform.localEulerAngles));
    }


    public void PullPlayerToMap()
    {
        moveTo = new Vector3(moveToPos.transform.position.x, fpc.transform.position.y, moveToPos.transform.position.z);

        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;

        movePlayer = true;
        StartCoroutine(lerpLookAtY());
    }

    bool lookAtYDone = false;
    IEnumerator lerpLookAtY()
    {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;

        float lerpTime = 0;
        while (lerpTime < 1)
        {
            // At a rate of 1 per second, this turn takes about one second.
            lerpTime += Time.deltaTime;
            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAtPos.transform.rotation, lerpTime);

            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame();

        }


        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        lookAtYDone = true;
    }

    public IEnumerator telescope()
    {

        interactFirstTime = false;
        painting.StartFade(0.5f);
        Interact();

        rotatedToFront = false;
        telescopeRotatingStarted = true;

        // Either flag ends the wait. rotatedToFront is set when the centring lerp starts, and
        // finalRotationReachedStar when it ends.
        while (!rotatedToFront && !finalRotationReachedStar)
        {

            yield return new WaitForEndOfFrame();
        }
        telescopeRotatingStarted = false;
        canRotate = false;
        StartCoroutine(DeFocus());

        if (objectCamera != null)
        {

            {
                float lerpTime = 0;

                Vector3 telescopeScaleParent = objectCamera.transform.localScale;
                while (lerpTime < 1)
                {
                    // At 0.4 per second, the scale goes from 1 to 5 over about 2.5 seconds,
                    // starting at 1 each time.
                    lerpTime += Time.deltaTime * 0.4f;
                    telescopeScaleParent = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(5, 5, 5), lerpTime);
                    objectCamera.transform.localScale = telescopeScaleParent;
                    yield return new WaitForEndOfFrame();
                }

                objectCamera.GetComponent<FadeToGrey>().StartFade(0.5f);
                // The sequence waits for this fade's running flag to drop, so the save and scene
                // change come after the fade.
                while (objectCamera.GetComponent<FadeToGrey>().running)
                {
                    yield return new WaitForEndOfFrame();
                }

                EndInteraction();

                canInteractWith = false;

                SaveManager.Save_TelescopeScene(fpc.transform.position, 1);

                // As with the star map, the showing subtitle box is hidden before the state
                // change.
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

                sceneTransitions.SceneState = subSceneState.STARGAZING2;
                sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
            }
        }
    }

    bool finalRotationReachedStar = false;
    IEnumerator lerpTelescopeToCentre(Vector3 startPos)
    { //if you dont do effects from editor on camera, this will be pointless as it will return to the starting rotations it ever had

        float lerpTime = 0;
        Vector3 finalRotation = new Vector3(74.41f, 332.5f, 0);
        // The first blend overwrites this snap in the same frame, so it is never rendered. Over
        // about one second the rotation then moves from startPos to finalRotation.
        objectCamera.transform.localEulerAngles = finalRotation;
        while (lerpTime < 1)
        {
            lerpTime += Time.deltaTime;
            objectCamera.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(startPos), Quaternion.Euler(finalRotation), lerpTime);
            yield return new WaitForEndOfFrame();

        }

        finalRotationReachedStar = true;
    }
}
