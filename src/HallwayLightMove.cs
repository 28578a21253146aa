/*
 * Slides a light object 200 units along its x or z axis and then hides it. This starts the first
 * time the player walks into this object's trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HallwayLightMove : MonoBehaviour
{
    public GameObject lightObject;
    /// <summary>
    /// Set once in Start from the light's position at that moment. If axis is neither "z" nor "x",
    /// it stays the zero vector.
    /// </summary>
    Vector3 endPoint;
    public AnimationCurve animCurve;
    public float rate = 1.0f;
    public bool positive;
    public string axis = "z";

    void Start()
    {
        if (axis == "z")
        {
            float endZ = lightObject.transform.position.z - 200.0f;
            if (positive)
            {
                endZ = lightObject.transform.position.z + 200.0f;
            }

            endPoint = lightObject.transform.position;
            endPoint.z = endZ;
        }
        else if (axis == "x")
        {
            float endX = lightObject.transform.position.x - 200.0f;
            if (positive)
            {
                endX = lightObject.transform.position.x + 200.0f;
			}

            endPoint = lightObject.transform.position;
            endPoint.x = endX;
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            StartCoroutine(moveLight());

            // Turning off this trigger's collider keeps the move from starting a second time.
            GetComponent<Collider>().enabled = false;
        }
    }

    IEnumerator moveLight()
    {
		float i = 0.0f;

        Vector3 start = lightObject.transform.position;

		while (i < 1.0f)
        {
            // With rate 0.5 the loop lasts about 2 seconds, and animCurve shapes the easing
            // between start and endPoint.
            i += Time.deltaTime * rate;
            lightObject.transform.position = Vector3.Lerp(start, endPoint, animCurve.Evaluate(i));
            yield return new WaitForEndOfFrame();
        }

        lightObject.SetActive(false);
    }
}
