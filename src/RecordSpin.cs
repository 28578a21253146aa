/*
 * Spins the object about one local axis, chosen by axis as "x", "y" or "z", at rate degrees per
 * second while run is set; any other axis value leaves it still.
 */
using UnityEngine;

public class RecordSpin : MonoBehaviour {

    public string axis;
    public bool run = true;
    public float rate = 5.0f;

    void Update()
    {
        if (run)
        {
            if (axis == "x")
            {
                transform.Rotate(new Vector3(rate * Time.deltaTime, 0, 0), Space.Self);
            }
            else if (axis == "y")
            {
                transform.Rotate(new Vector3(0, rate * Time.deltaTime, 0), Space.Self);

            }
            else if (axis == "z")
            {
                transform.Rotate(new Vector3(0, 0, rate * Time.deltaTime), Space.Self);
            }
        }
    }
}
