/*
 * Plays blink overlays by animating a dissolve value on the `blink` renderer along a curve. The
 * black or white texture is set on this GameObject's own renderer. Other code can poll `peakBlink`
 * to act once a blink is well under way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blink : MonoBehaviour {

    public Renderer blink;
    public AnimationCurve anim;
    public Texture2D black;
    public Texture2D white;
    public bool peakBlink;


	// Use this for initialization
	void Start () {

        // Starts the overlay at zero dissolve.
        blink.material.SetFloat("_DissolveAmount", 0);

    }

    public IEnumerator DoBlinkBlack(float seconds, float rate)
    {
        peakBlink = false;

        GetComponent<Renderer>().material.SetTexture("_MainTex", black);

        float i = 0;

        while (i < 1)
        {
            i += Time.deltaTime * rate;

            blink.material.SetFloat("_DissolveAmount", anim.Evaluate(i));

            // Flags the peak a quarter of the way in. With rate 2 the blink lasts 0.5 s and
            // peakBlink turns true after about 0.125 s.
            if(i >= .25f)
            {
                peakBlink = true;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public IEnumerator DoBlinkWhite(float rate)
    {
        peakBlink = false;

        GetComponent<Renderer>().material.SetTexture("_MainTex", white);

        float i = 0;

        while (i < 1)
        {
            // The white blink runs at three quarters speed, so rate 1 lasts about 1.33 s.
            i += Time.deltaTime * (rate * .75f);

            blink.material.SetFloat("_DissolveAmount", anim.Evaluate(i));

            if (i >= .25f)
            {
                peakBlink = true;
            }

            yield return new WaitForEndOfFrame();
        }
    }
	
}
