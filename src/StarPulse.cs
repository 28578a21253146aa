/*
 * Drives the range of every listed light. While pulse is true, t advances by deltaTime times
 * timeRate, and each range becomes (|sin t| + minSize) × multiplier; for example, t = π/2 with
 * minSize 0.1 gives 22. When pulse is false, each range eases toward zero every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarPulse : MonoBehaviour
{
    public AnimationCurve anim;
    public List<Light> starLights;
    public bool pulse = true;
    public float minSize;
    public float t;
    public float timeRate = 0.01f;
    public float multiplier = 20.0f;

    // Update is called once per frame
    void Update()
    {
        if (pulse)
        {
            t += Time.deltaTime * timeRate;
            
            foreach(Light light in starLights)
            {
                light.range = (Mathf.Abs(Mathf.Sin(t)) + minSize) * multiplier;
            }
        }
        else
        {
            foreach (Light light in starLights)
            {
                if(light.range > 0)
                {
                    light.range = Mathf.Lerp(light.range, 0.0f, Time.deltaTime * 3);
                }

            }
        }
    }
}
