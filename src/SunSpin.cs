/*
 * Turns the object about world Y by rate degrees every frame while run is set. StartSpinning
 * stores the current rotation and the new speed. StopSpinning halts the spin and eases back to
 * that stored rotation over about one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SunSpin : MonoBehaviour
{
    public bool run = true;
    public float rate = 5.0f;

    Vector3 sunOriginal = new Vector3(0f, 0f, 0f);

    void Update()
    {
        if (run)
        {
            transform.Rotate(new Vector3(0, rate, 0), Space.World);
        }
    }

    public void StartSpinning(float r)
    {
        rate = r;
        // Until this runs, the stored rotation is zero, so stopping would ease back to the
        // identity rotation.
        sunOriginal = transform.rotation.eulerAngles;
        run = true;
    }

    public void StopSpinning()
    {
        run = false;
        StartCoroutine(lerpBackToStart());
    }

    IEnumerator lerpBackToStart()
    {
        float i = 0.0f;

        Vector3 sunNew = transform.rotation.eulerAngles;

        while (i < 1.0f)
        {
            // Quaternion.Lerp clamps its weight, so the last frame, where i passes 1, lands
            // exactly on the stored rotation.
            i += Time.deltaTime;
            transform.SetPositionAndRotation(transform.transform.position, Quaternion.Lerp(Quaternion.Euler(sunNew), Quaternion.Euler(sunOriginal), i));

            yield return new WaitForEndOfFrame();
        }
    }
}
