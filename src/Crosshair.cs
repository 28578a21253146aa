/*
 * Each frame, maps the background's local x and y onto the horizontal and vertical sliders'
 * positions, so the sliders move opposite to the background within a band sliderRange wide centred
 * on zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Crosshair : MonoBehaviour {

    public GameObject verticalSlider;
    public GameObject horiontalSlider;

    public Transform background;

    float xPos;
    float yPos;

    public float xMaxNegative = 14.0f;
    public float xRange = 35.0f;
    public float yMaxNegative = 12.0f;
    public float yRange = 31.5f;
    public float sliderRange = 6.0f;

    Vector3 h = new Vector3(0, 0, 0);
    Vector3 v = new Vector3(0, 0, 0);

	// Update is called once per frame
	void Update () {
        // With the defaults, x = -14 gives 0%, which is inverted to 100%, so the slider sits at 6
        // * 1 - 3 = 3; x = 3.5 gives 50% and a slider at 0.
        xPos = (background.localPosition.x + xMaxNegative) / xRange * 100;
        if (xPos > 100)
            xPos = 100;
        if (xPos < 0)
            xPos = 0;
        xPos = 100 - xPos;
        xPos = xPos / 100 * sliderRange - sliderRange / 2;

        yPos = (background.localPosition.y + yMaxNegative) / yRange * 100;
        if (yPos > 100)
            yPos = 100;
        if (yPos < 0)
            yPos = 0;
        yPos = 100 - yPos;
        yPos = yPos / 100 * sliderRange - sliderRange / 2;

        // localPosition returns a copy, so the other axes are kept by editing the copy and
        // assigning it back.
        h = horiontalSlider.transform.localPosition; 
        h.x = xPos;
        horiontalSlider.transform.localPosition = h;
        v = verticalSlider.transform.localPosition;
        v.y = yPos;
        verticalSlider.transform.localPosition = v;
    }
}
