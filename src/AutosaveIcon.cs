/*
 * Shows and spins a save icon for three seconds. AnimateIcon enables the image and sets go, which
 * makes Update rotate the rect; after three seconds it clears both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class AutosaveIcon : MonoBehaviour
{
	public bool go;
	private RectTransform rect;

	public UnityEngine.UI.Image image;

	public float rotateSpeed = 10;

	public void Start()
	{
		rect = GetComponent<RectTransform>();
	}

	void Update()
	{
		if (go)
		{
			// At the default speed, -6 × 10 gives 60 degrees per second, turning clockwise.
			rect.Rotate(0, 0, -6 * rotateSpeed * Time.deltaTime);
		}
	}

	public IEnumerator AnimateIcon()
	{
		bool done = false;
		go = true;
		image.enabled = true;
		while (!done)
		{
			yield return new WaitForSeconds(3);
			done = true;
		}
		go = false;
		image.enabled = false;
	}
}
