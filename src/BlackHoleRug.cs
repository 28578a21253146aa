/*
 * Drives a scripted rug-to-black-hole sequence through coroutines started by other code. A swirl
 * loop scrolls the hole's texture while `running` stays true. OpenRug and CloseRug animate the
 * rug's `_DissolveAmount` along curves. The first OpenRug call also takes over the player: it
 * turns the camera toward `lookAt` and slides the body toward `moveTo`, both running alongside the
 * dissolve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class BlackHoleRug : MonoBehaviour {

    public Renderer rug;
    public Renderer blackHole;
    public AnimationCurve rugCurveOpen;
    public AnimationCurve rugCurveClose;
    public AnimationCurve blackHoleCurve;
    public bool running;

    public Shader fadeToGreyLit;

    public FirstPersonController fpc;
    public GameObject lookAt;
    public GameObject moveTo;

    public float swirlRate = 0.1f;
    public float openRate = 1.0f;
    bool firstTime = true;

    /// <summary>
    /// The coroutines each declare their own local `i`, so they never read or write this field.
    /// </summary>
    float i;

	// Use this for initialization
	void Start () {

        // The swirl only starts while this PlayerPrefs key is absent, so a saved key leaves the
        // black hole still.
        if(!PlayerPrefs.HasKey("BlackHoleRugOffTrigger"))
        {
            running = true;
            StartCoroutine(blackHoleVision());
        }

        
	}

    public IEnumerator blackHoleVision()
    {

        float i = 0;

        while(running)
        {

            // Wraps at 0.75. With swirlRate 0.1 one cycle takes 7.5 seconds before the offset
            // snaps back to 0.
            i += Time.deltaTime * swirlRate;
            if(i > .75f)
            {
                i = 0;
            }

            blackHole.material.SetTextureOffset("_MainTex", new Vector2(i, 0));

            yield return new WaitForEndOfFrame();

        }

    }
	
	public IEnumerator OpenRug()
    {

        // Only the first call takes the camera and moves the player, so later openings just
        // dissolve the rug.
        if (firstTime == true)
        {
            firstTime = false;

            StartCoroutine(lerpCameraLookAtRug());
            StartCoroutine(moveTowardsRug(fpc.gameObject.transform.position));
        }


        float i = 0;
        float appliedCurveValue = 0;
        // Takes about 1/openRate seconds. With openRate 1, the loop runs for roughly one second.
        while (i < 1)
        {
            i += Time.deltaTime * openRate;

            appliedCurveValue = rugCurveOpen.Evaluate(i);

            rug.material.SetFloat("_DissolveAmount", appliedCurveValue);

            yield return new WaitForEndOfFrame();
        }

    }

    public IEnumerator CloseRug()
    {

        float i = 0;
        float appliedCurveValue = 0;
        while (i < 1)
        {
            i += Time.deltaTime * openRate;

            appliedCurveValue = rugCurveClose.Evaluate(i);

            rug.material.SetFloat("_DissolveAmount", appliedCurveValue);

            yield return new WaitForEndOfFrame();
        }
        // Pins the final value to 1, whatever the curve gives past its end.
        rug.material.SetFloat("_DissolveAmount", 1);

    }

    public IEnumerator lerpCameraLookAtRug()
    {

        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;

        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;

        // Locks input so the player's own mouse and keys can't fight the scripted turn.
        fpc.canRotate = false;
        fpc.canMove = false;

        float i = 0;
        while (i < 1)
        {
            // The speed 0.4 makes the turn last about 2.5 seconds.
            i += Time.deltaTime * .4f;

            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAt.transform.rotation, i);

            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);


            yield return new WaitForEndOfFrame();
        }

        // Re-initialising MouseLook from the new transforms stops free look from snapping back to
        // the old rotation.
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        fpc.canRotate = true;
        fpc.canMove = true;

    }

    IEnumerator moveTowardsRug(Vector3 startPos)
    {

        float i = 0;

        // The target's height is forced to 5.5 before the lerp, whatever it was in the scene.
        moveTo.transform.position = new Vector3(moveTo.transform.position.x, 5.5f, moveTo.transform.position.z);

        while(i < 1)
        {

            // The speed 0.35 gives about 2.9 seconds. Vector3.Lerp clamps t, so an overshoot of
            // `i` past 1 stays at the target.
            i += Time.deltaTime * .35f;

            fpc.gameObject.transform.position = Vector3.Lerp(startPos, moveTo.transform.position, i);

            yield return new WaitForEndOfFrame();

        }

    }
	
}
