using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightFlickerEffect : MonoBehaviour
{
    [Tooltip("Minimum random light intensity")]
    public float minIntensity;
    
    [Tooltip("Maximum random light intensity")]
    public float maxIntensity = 1f;

    [Tooltip("How much to smooth out the randomness; lower values = sparks, higher = lantern")]
    [Range(1, 50)]
    public int smoothing = 5;

    public float rate = 1.0f;

    public Light lightSource;
    public float minRange;
    public float maxRange;

    [Tooltip("External light to flicker; you can leave this null if you attach script to a light")]
    public SpriteRenderer spriteRenderer;

    Queue<float> smoothQueue;
    Queue<float> smoothQueueRange;
    float lastSum = 0;
	float lastSumRange = 0;

    /// <summary>
    /// Reset the randomness and start again. You usually don't need to call
    /// this, deactivating/reactivating is usually fine but if you want a strict
    /// restart you can do.
    /// </summary>
    public void Reset()
    {
        smoothQueue?.Clear();
        lastSum = 0;

		smoothQueueRange?.Clear();
		lastSumRange = 0;

	}


	void Start()
    {
        smoothQueue = new Queue<float>(smoothing);
        smoothQueueRange = new Queue<float>(smoothing);
    }


    void Update()
    {
        // pop off an item if too big
        while (smoothQueue.Count >= smoothing)
        {
            lastSum -= smoothQueue.Dequeue();
        }

		while (smoothQueueRange.Count >= smoothing)
		{
			lastSumRange -= smoothQueueRange.Dequeue();
		}

        // Generate random new item, calculate new average
        float newVal = Random.Range(minIntensity, maxIntensity);
        smoothQueue.Enqueue(newVal);
        lastSum += newVal;

		// Generate random new item, calculate new average
		float newValRange = Random.Range(minRange, maxRange);
		smoothQueueRange.Enqueue(newValRange);
		lastSumRange += newValRange;

		// Calculate new smoothed average
		if (lightSource)
        {
            float value = lastSum / smoothQueue.Count;
            lightSource.intensity = Mathf.Lerp(lightSource.intensity, value, Time.deltaTime * rate);

			float valueRange = lastSumRange / smoothQueueRange.Count;
			lightSource.range = Mathf.Lerp(lightSource.range, valueRange, Time.deltaTime * rate);
		}
        else if(spriteRenderer)
        {
            float value = lastSum / smoothQueue.Count;
            spriteRenderer.color = new Color(1, 1, 1, value);
        }
        
    }
}
