/*
 * Applies a VHS-style image effect, also in edit mode: for each rendered frame, it copies the
 * current strengths into the material and blits through it. lerpToMaxValues ramps the effect up
 * and hides the cursor. lerpToZero stops any ramp-up through forceQuit, ramps back down over about
 * a second, shows the cursor and disables the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class VHSCamera : MonoBehaviour {


    public Image cursor;
    public Material material;
    public float greyScaleStrength;

    public float lerpSpeed = 1;

    [Range(0, 1)]
    public float currentXStrength;

    [Range(0, 10)]
    public float currentYOffsetSpeed;

    [Range(0, 100)]
    public float currentFlickerSpeed;

    [Range(0, 1)]
    public float currentCutoutStrenth;

    [Header("Max values")]
    public float xMax;
    public float yMax;
    public float flickerMax;

    public bool forceQuit;

    /// <summary>
    /// Time accumulated over rendered frames; it drives the displacement texture scroll, so a speed
    /// of 5 after 2 seconds gives a y offset of 10.
    /// </summary>
    float elapsedTime;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        elapsedTime += Time.deltaTime;
        
        material.SetFloat("_bwBlend", greyScaleStrength);
        material.SetFloat("_Strength", currentXStrength);
        material.SetFloat("_CutoutStrength", currentCutoutStrenth);
        material.SetFloat("_flickerSpeed", currentFlickerSpeed);

        material.SetTextureOffset("_DisplacementTex", new Vector2(0, currentYOffsetSpeed * elapsedTime));

        Graphics.Blit(source, destination, material);
    }

    public IEnumerator lerpToMaxValues()
    {
        forceQuit = false;
        cursor.enabled = false;
        float i = 0;
        // With lerpSpeed 1 the ramp takes about a second; forceQuit leaves the values wherever
        // they had reached.
        while (i < 1)
        {
            if (forceQuit)
                break;

            i+= Time.deltaTime * lerpSpeed;
            currentXStrength = Mathf.Lerp(0, xMax, i);
            currentCutoutStrenth = Mathf.Lerp(0, 1, i);
            currentYOffsetSpeed = Mathf.Lerp(0, yMax, i);
            currentFlickerSpeed = Mathf.Lerp(0, flickerMax, i);

            yield return new WaitForEndOfFrame();
        }
    }

    public IEnumerator lerpToZero()
    {
        cursor.enabled = true;
        forceQuit = true;
        float i = 0;
        while (i < 1)
        {
            i+= Time.deltaTime;
            currentXStrength = Mathf.Lerp(xMax, 0, i);
            currentCutoutStrenth = Mathf.Lerp(1, 0, i);
            currentYOffsetSpeed = Mathf.Lerp(yMax, 0, i);
            currentFlickerSpeed = Mathf.Lerp(flickerMax, 0, i);
            yield return new WaitForEndOfFrame();
        }
        // Disabling the component stops OnRenderImage, which removes the effect.
        this.enabled = false;




    }
}
