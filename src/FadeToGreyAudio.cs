using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class FadeToGreyAudio : MonoBehaviour
{
    public FirstPersonController fpc;

    public AnimationCurve animCurve;
    // The spectrum's length: a power of two from 64 to 8192, as GetSpectrumData needs.
    public int detail = 512;
    public float amplitude = 0.1f;
    public float maxCutoff = 0.97f;
    private float previousCutoff = 0.5f;
    public float startPosition;
    private Renderer rend;
    private float CurveProgress;
    private float[] info;
    private float packagedData;
    private float currentCutoff;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();        

        //Sets the length of the float array as the detail variable.
        info = new float[detail];            
    }

    // Update is called once per frame
    void Update()
    {      
        if (Vector3.Distance(rend.gameObject.transform.position, fpc.gameObject.transform.position) < 30f)
        {
            //Get the spectrum data and store it in the "info" array we made above. This is the key step.
            //The spectrum returns the volume of an input source, the FFTWindow parameter is the type of window to apply.
            AudioListener.GetSpectrumData(info, 0, FFTWindow.Triangle);

            packagedData = 0f;
            for (int i = 0; i < info.Length; i++)
            {
                //Standard float absolute value function to bring the number float positive on the number line
                packagedData += Mathf.Abs(info[i]) / 6;
            }

            //We add on the value we've computed just now on to the starting position (because we need the cutoff to be above 50%
            //otherwise you wouldn't see a Cutoff anyway)
            currentCutoff = 0.5f + packagedData * amplitude;

            //This sets the Cutoff from the last Cutoff value to the new value just calculated. Using Lerp here smoothes the transitions a bit as
            //if you just switch between the values directly it looks a little harsh
            currentCutoff = Mathf.Lerp(previousCutoff, currentCutoff, 0.25f);

            //This clamps the value to the max value set in Inspector. Depending on certain values, the figure can go higher than 1 which can make 
            //the whole Object disappear. 
            if (currentCutoff > maxCutoff)
            {
                currentCutoff = maxCutoff;
            }

            //This sets the Cutoff property on the material (on the graphics card) to the value we've calcualted and clamped.
            rend.material.SetFloat("_Cutoff", currentCutoff);

            //This keeps track of the value so the next frame can use Lerp to smooth between them
            previousCutoff = currentCutoff;            
        }        
    }
}
