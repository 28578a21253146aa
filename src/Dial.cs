/*
 * Links a slider to a dial graphic and to FM and AM readouts: while a turn button is held, each
 * frame moves the slider one step and turns the dial 3 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dial : MonoBehaviour
{
    public Slider slider;
    public RectTransform dial;
    bool pointerDown;
    public bool clockwise = true;
    [Range(87.6f, 110f)]
    public float FMFrequency;
    [Range(53f, 170f)]
    public float AMFrequency;
    

    public void Start()
    {
        slider.value = 0;
        dial.transform.Rotate(new Vector3(0, 0, 90));

    }

    public void Update()
    {
        // FM is linear, starting at 87.6 for slider value 0, while AM starts at 53 and grows with
        // the value raised to the power 1.665; for example, value 100 gives 93.7 FM and about 66.9
        // AM.
        FMFrequency = slider.value * 0.061f + 87.6f;
        AMFrequency = Mathf.Pow(slider.value, 1.665f) * 0.0065f + 53;

        if (pointerDown == true && clockwise == true)
        {
            TurnDialClockwise();
        }
        else if (pointerDown == true && clockwise == false)
        {
            TurnDialAnticlockwise();
        }
    }

    public void clockwiseStart()
    {
        pointerDown = true;
        clockwise = true;
    }

    public void anticlockwiseStart()
    {
        pointerDown = true;
        clockwise = false;
    }

    public void endTurning()
    {
        pointerDown = false;
    }

    public void TurnDialClockwise()
    {
        // The dial turns only while the slider is below its limit; the added step is then kept in
        // range by the slider's own clamping.
        if (slider.value < slider.maxValue)
            dial.transform.Rotate(new Vector3(0, 0, -3));
        slider.value += 1;
    }

    public void TurnDialAnticlockwise()
    {
        if (slider.value > slider.minValue)
            dial.transform.Rotate(new Vector3(0, 0, 3));
        slider.value -= 1;
    }

}
