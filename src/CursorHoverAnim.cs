/*
 * Pulses the cursor's scale while its image shows the hover sprite. Update sets go and starts
 * AnimateIcon once, guarded by done. It then sets the x and y scale between 1 and 1.2 from a sine
 * of time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class CursorHoverAnim : MonoBehaviour
{
	public bool go;
	private bool done = false;
	private RectTransform rect;
	private float startScale;
	public Sprite hoverIcon;

	public Image image;

	public float pulseSpeed = 6f;

	public void Start()
	{
		rect = GetComponent<RectTransform>();
		image = GetComponent<Image>();
		startScale = rect.localScale.x;
	}

	void Update()
	{
		if (image.sprite == hoverIcon)
		{
			go = true;
			if (!done)
			{
				StartCoroutine(AnimateIcon());
			}
			rect.localScale = new Vector3((Mathf.Sin(startScale * Time.time * pulseSpeed) + 1) * 0.1f, (Mathf.Sin(startScale * Time.time * pulseSpeed) + 1) * 0.1f, 1) + Vector3.one;
		}
	}

	public IEnumerator AnimateIcon()
	{
		done = true;
		// go is never cleared in this class. The scale returns to startScale only after go becomes
		// false.
		while (go)
		{
			yield return new WaitForEndOfFrame();
		}

		done = false;
		rect.localScale = new Vector3(startScale, startScale, startScale);
	}
}
