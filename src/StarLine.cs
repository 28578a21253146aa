/*
 * Fades in a line between two stars. Start makes the material colour fully transparent, and Update
 * waits until both star objects are active. It then starts a single fade that raises alpha to 1
 * over about four seconds; the done flag keeps the fade from restarting.
 */
using System.Collections;
using UnityEngine;

public class StarLine : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;

    private Color lineColour;
    private bool done;

    // Use this for initialization
    void Start ()
    {
		lineColour = GetComponent<Renderer>().material.GetColor("_Color");
		lineColour.a = 0;
		GetComponent<Renderer>().material.SetColor("_Color", lineColour);
    }
	
	// Update is called once per frame
	void Update ()
    {

        if(star1.activeSelf && star2.activeSelf && !done)
        {
            done = true;
            StartCoroutine(fadeInLine());
        }

    }

    private IEnumerator fadeInLine()
    {
        float i = 0f;
        while (i < 1f)
        {
            i += Time.deltaTime * 0.25f;
            lineColour.a = i;
            GetComponent<Renderer>().material.SetColor("_Color", lineColour);
            yield return new WaitForEndOfFrame();
        }
    }
}
