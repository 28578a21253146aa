/*
 * Widens the main camera's field of view as the player moves from their entry point toward a
 * centre object, and eases it back to 65 on exit. EnterInteraction records the start position and
 * turns on the per-frame scaling in Update. ExitInteraction turns the scaling off and lerps from
 * the current view back to 65 over about a second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System.Collections;
using System.Collections.Generic;

public class GoBackFOV : InteractableTrigger {

    [Header("Specific: Go Back FOV")]
    public GameObject goBackFOVCentre;
    public Collider player;
    [SerializeField]
    public float distance;
    private bool startGoBack;

    public float divider = 2f;

    private Vector3 startPlayerPos = new Vector3(0f,0f,0f);

    public int maxFOV = 120; // for tweaking the end zoom out

    void Start()
    {
        Camera.main.fieldOfView = 65;
        startGoBack = false;
    }

    void Update()
    {
        if (startGoBack)
        {
            distance = (Mathf.Sqrt(1.0f / (Vector3.Distance(player.transform.position, goBackFOVCentre.transform.position))) - 0.2f) / divider;
            // current is the fraction of the starting distance covered. Starting 10 units away and
            // now 4 away gives 1 - 4/10 = 0.6, so with the default maxFOV the view is Lerp(65,
            // 120, 0.6) = 98.
            float current = 1 - Vector3.Distance(player.transform.position, goBackFOVCentre.transform.position) / Vector3.Distance(startPlayerPos, goBackFOVCentre.transform.position);
            // Moving farther away than the start point gives a negative value, which is held at 0
            // so the view never drops below 65.
            if (current < 0)
            {
                current = 0;
            }
            if (current > 1)
            {
                current = 1;
            }
            distance = Mathf.Lerp(65,maxFOV, current);
            Camera.main.fieldOfView = distance;
        }
    }

    public override void EnterInteraction(bool loadFromSave)
    {
        startPlayerPos = player.transform.position;
        startGoBack = true;
    }

    public override void ExitInteraction()
    {
        startGoBack = false;
        StartCoroutine(fadeBackToNormal(distance));
    }

    public IEnumerator fadeBackToNormal(float intensity)
    {
        float i = 0;
        float start = Camera.main.fieldOfView;

        while (i < 1)
        {
            i += Time.deltaTime;
            Camera.main.fieldOfView = Mathf.Lerp(start, 65, i);

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator fadeEffectIn(float intensity)
    {
        float i = 0;
        float start = Camera.main.fieldOfView;

        while (i < 1)
        {
            i += Time.deltaTime;

            Camera.main.fieldOfView = Mathf.Lerp(start, 65 + intensity*150f, i);

            yield return new WaitForEndOfFrame();
        }
        startGoBack = true;
    }
}
