/*
 * Plays the dinner interlude. Interact starts walkToKitchen, which sets target points at the
 * player's current height and raises movePlayer1 and then movePlayer2. Meanwhile Update carries
 * the player toward each point at 2 units per second until within 0.1. A blink then hides the move
 * to the table, where time and lighting are set, the plate appears and the lighting and candle are
 * ramped. After waitSeconds, standUp raises the camera, fades tagged objects and saves.
 * DinnerPlatePost applies the same end state directly, without walking or waiting.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DinnerPlate : MemoryObject
{
    public StartupSettings walkSpeedScript;
    public GameObject door;
    public GameObject envelope;
    public GameObject dylanPlate;
    public GameObject teacup;
    public GameObject moveToPos1;
    public GameObject moveToPos2;
    public bool movePlayer1;
    public bool movePlayer2;
    public LightingCycles lc;
    public Lightswitch_Cord kitchenLight;
    public DoorCupboard cupboard;
    public Blink blink;
    public GameObject cam;
    bool movePlayer1Done;
    bool movePlayer2Done;
    public StudioEventEmitter clock;
    
    Coroutine footsteps;
    public AnimationCurve animCurve;
    public Light lightSource;

    public float waitSeconds = 5;

    public Vector3 sitAtTablePos = new Vector3(0,0,0);
    Vector3 moveTo1 = new Vector3(0,0,0);
    Vector3 moveTo2 = new Vector3(0,0,0);
    /// <summary>
    /// Never assigned in this class, so standUp lifts the camera to local (0, 0, 0).
    /// </summary>
    Vector3 newHeight = new Vector3(0, 0, 0);

    public void Update()
    {
        // The Done flags stop each move once its target is reached, even though the start flags
        // stay set; movePlayer2 is cleared only after the blink.
        if (movePlayer1 && !movePlayer1Done)
        {
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, moveTo1, Time.deltaTime * 2);
            if (Vector3.Distance(fpc.gameObject.transform.position, moveTo1) < 0.1f)
            {
                movePlayer1Done = true;
            }
        }
        if (movePlayer2 && !movePlayer2Done)
        {
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, moveTo2, Time.deltaTime * 2);
            if (Vector3.Distance(fpc.gameObject.transform.position, moveTo2) < 0.1f)
            {
                movePlayer2Done = true;
            }
        }
    }

    public override void Interact()
    {
        if (memoryIndex > 0)
        {
            displayMemories.memoryDisplay(memoryIndex, false, 0.2f);
        }
        // Blocks further interaction for the rest of the sequence.
        canInteractWith = false;
        clock.SetParameter("KitchenClockIntensity", 1);
        interacted = true;
        StartCoroutine(walkToKitchen());
    }

    IEnumerator walkToKitchen()
    {
        // Both targets keep the player's current y, so movement is horizontal only.
        moveTo1 = new Vector3(moveToPos1.transform.position.x, fpc.transform.position.y, moveToPos1.transform.position.z);
        moveTo2 = new Vector3(moveToPos2.transform.position.x, fpc.transform.position.y, moveToPos2.transform.position.z);
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        // At rate 0.25 the camera turn toward moveToPos2's rotation takes about four seconds and
        // runs alongside the walk.
        StartCoroutine(lerpLookAtY(moveToPos2, 0.25f));
        footsteps = StartCoroutine(fpc.PlayFootstepsEveryInterval(0.8f, movePlayer2Done));

        movePlayer1 = true;
        while (movePlayer1Done == false)
        {
            yield return new WaitForEndOfFrame();
        }
        movePlayer2 = true;
        while (movePlayer2Done == false)
        {
            yield return new WaitForEndOfFrame();
        }

        StopCoroutine(footsteps);

        // The screen goes to peak black before the lights, time and table position change, so the
        // jump is unseen.
        blink.StartCoroutine(blink.DoBlinkBlack(0, 0.75f));
        while (blink.peakBlink == false)
        {
            yield return new WaitForEndOfFrame();
        }
        kitchenLight.TurnOnLights();

        movePlayer2 = false;
        lc.convertAndSetTime(TimeDate.postSeventiesHour, TimeDate.postSeventiesMinute, TimeDate.dayFour_15, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();
        fpc.transform.position = sitAtTablePos;
        // Lowering the camera to -1.3 gives the seated view; standUp later lerps it back.
        cam.transform.localPosition = new Vector3(0, -1.3f, 0);

        fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = Quaternion.Euler(20, 0, 0);
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        dylanPlate.SetActive(true);

        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;

        lc.StartCoroutine(lc.lerpLighting(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.dinnerHour, TimeDate.dinnerMinute, 0.1f, TimeDate.dayFour_15, TimeDate.startMonth, TimeDate.startYear, true));
        StartCoroutine(fadeCandle());
        // The player stays seated for waitSeconds (5 by default) before standUp runs; pause state
        // is restored without waiting for standUp to finish.
        yield return new WaitForSeconds(waitSeconds);
        StartCoroutine(standUp());

        pauseMenu.canPause = true;
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        displayMemories.memoryDisplay(65, false, 0.2f);
        
        teacup.SetActive(true);
        cupboard.canInteractWith = false;
    }

    IEnumerator fadeCandle()
    {
        // At 0.1 per second the candle ramps over about ten seconds; animCurve shapes the ramp,
        // and Mathf.Lerp clamps the result into 0 to 3.
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime * 0.1f;
            lightSource.range = Mathf.Lerp(0, 3, animCurve.Evaluate(i));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator lerpLookAtY(GameObject lookAt, float rate)
    {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            // Blends from the camera's starting world rotation to the target's and feeds its x and
            // y Euler angles to mouse look each frame; mouse look is re-initialised at the end.
            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAt.transform.rotation, i);
            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame();
        }
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
    }

    IEnumerator standUp()
    {
        Vector3 startCam = cam.transform.localPosition;
        float i = 0;
        while (i < 1)
        {
            // At 0.75 per second the rise from the seated height takes about 1.3 seconds.
            i += Time.deltaTime * 0.75f;
            cam.transform.localPosition = Vector3.Lerp(startCam, newHeight, i);
            yield return new WaitForEndOfFrame();
        }
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        fadeMaterials = GameObject.FindGameObjectsWithTag(gameObject.tag);
        foreach (var g in fadeMaterials)
        {
            if (g.GetComponent<FadeToGrey>() != null)
            {
                g.GetComponent<FadeToGrey>().StartFade(g.GetComponent<FadeToGrey>().rate);
            }
        }
        // Saves the player's position at the table through SaveManager after the fades have
        // started.
        SaveManager.Save_DinnerInterlude(fpc.transform.position, 1);
    }

    /// <summary>
    /// Reproduces the sequence's end state in one step: lights on, dinner time set, player seated,
    /// plate and teacup shown, candle range 0 and tagged objects fading. It does this without
    /// walking, waiting or saving.
    /// </summary>
    public void DinnerPlatePost()
    {
        canInteractWith = false;
        interacted = true;

        kitchenLight.TurnOnLights();
        lc.convertAndSetTime(TimeDate.dinnerHour, TimeDate.dinnerMinute, TimeDate.dayFour_15, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();

        fpc.transform.position = sitAtTablePos;
        fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = Quaternion.Euler(20, 0, 0);
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
        cupboard.canInteractWith = false;

        dylanPlate.SetActive(true);
        lightSource.range = 0;

        teacup.SetActive(true);
        fadeMaterials = GameObject.FindGameObjectsWithTag(gameObject.tag);
        foreach (var g in fadeMaterials)
        {
            if (g.GetComponent<FadeToGrey>() != null)
            {
                g.GetComponent<FadeToGrey>().StartFade(g.GetComponent<FadeToGrey>().rate);
            }
        }
    }
}
