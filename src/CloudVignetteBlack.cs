/*
 * Fades a vignette material out of black along a curve, then hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudVignetteBlack : MonoBehaviour
{

    public AnimationCurve animCurve;
    public Material mat;

    /// <summary>
    /// This is a duration, because Update divides by it: 3 gives a three-second fade.
    /// </summary>
    public float rate = 3;

    public IEnumerator fadeFromBlack()
    {

        float i = 0;

        while (i < 1)
        {

            i += Time.deltaTime / rate;

            // The curve output is inverted, so curve values 0 to 1 drive the dissolve from 1 down
            // to 0.
            mat.SetFloat("_DissolveAmount", Mathf.Lerp(1, 0, animCurve.Evaluate(i)));

            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);


    }
}
