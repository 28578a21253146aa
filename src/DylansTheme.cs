/*
 * Fades an AudioSource between silence and the volume it had at Start, using a coroutine. Fading
 * in is skipped while inSilencer is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DylansTheme : MonoBehaviour {

    

    [HideInInspector]
    public float volume;
    public AudioSource audioSource;
    public bool turnOn;
    public bool inSilencer;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        volume = audioSource.volume;
		
	}
	
    public void TurnOnMusic()
    {
        if(!inSilencer)
        {
            StopAllCoroutines();
            StartCoroutine(lerpAudio(audioSource.volume, volume));
        }
    }
    public void TurnOffMusic()
    {
        StopAllCoroutines();
        StartCoroutine(lerpAudio(audioSource.volume, 0.0f));
    }
    public IEnumerator lerpAudio(float startVol, float endVol)
    {
        float i = 0f;

        while (i < 1f)
        {
            // Adding half of deltaTime per frame makes a fade last about two seconds, and
            // Mathf.Lerp clamps the final step past 1.
            i += Time.deltaTime * 0.5f;
            audioSource.volume = Mathf.Lerp(startVol, endVol, i);
            yield return new WaitForEndOfFrame();
        }
    }
}
