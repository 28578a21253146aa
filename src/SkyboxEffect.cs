/*
 * Spins its object about its own Y axis every frame while run is set. On stop it eases the object
 * back to the rotation recorded when spinning last started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkyboxEffect : MonoBehaviour
{
    public Texture2D daySky;
    public Texture2D nightSky;
    private Vector3 cloudOriginal = new Vector3(0.0f, 0.0f, 0.0f);

    public bool run = true;
    /// <summary>
    /// Degrees per second; run starts true, so the sky spins from the first frame at 5 degrees per
    /// second.
    /// </summary>
    public float rate = 5.0f;
    // Update is called once per frame
    void Update()
    {
        if(run)
        {
            transform.Rotate(new Vector3(0, rate * Time.deltaTime, 0));
        }
    }

    public void StartSpinning(float r)
    {
        rate = r; 
        // Return target for StopSpinning; until StartSpinning is called it stays zero, so a stop
        // eases back to no rotation.
        cloudOriginal = transform.rotation.eulerAngles;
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
        // i grows by frame time, so the ease lasts about one second; Quaternion.Lerp clamps i
        // above 1, so the last step lands exactly on the target.
        while (i < 1.0f)
        {
            i += Time.deltaTime;
            transform.SetPositionAndRotation(transform.position, Quaternion.Lerp(Quaternion.Euler(sunNew), Quaternion.Euler(cloudOriginal), i));
            yield return new WaitForEndOfFrame();
        }
    }
}
