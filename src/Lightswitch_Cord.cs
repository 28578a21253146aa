/*
 * Turns a lamp on or off and tints a set of shadow renderers with a grey level for each state.
 * Start builds that renderer list from shadowParent's children plus extras, minus ignored entries,
 * then applies whichever state the lamp already has. Interact toggles the state, either animating
 * a pull cord through switchPull or playing a click for a wall switch. The done flag blocks new
 * toggles while a pull is animating. KitchenWindow.endSit calls TurnOnLights directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightswitch_Cord : InteractableObject {
    #region variables  
    /// <summary>
    /// When true the switch is a pull cord animated by position; otherwise it is a wall switch
    /// rotated about X.
    /// </summary>
    public bool cord;
    public Transform lightswitch;
    public GameObject lamp;
    public Renderer lightBulb;
    public bool lightOn;
    [Range(0,1)]
    public float lightnessOn = 1;
    [Range(0, 1)]
    public float lightnessOff = 0;

    /// <summary>
    /// Sampled over 0 to 1 in switchPull; its value times 0.1 is how far the cord drops below its
    /// starting height.
    /// </summary>
    public AnimationCurve wave;

    public GameObject shadowParent;
    public List<Renderer> shadowMats = new List<Renderer>();
    public List<Renderer> shadowMatsExtra = new List<Renderer>();
    public List<Renderer> shadowMatsIgnore = new List<Renderer>();
    /// <summary>
    /// False while switchPull runs; Interact ignores input until it returns to true.
    /// </summary>
    private bool done = true;
    public FMODUnity.StudioEventEmitter EventEmitter;
    public int SwitchOffStringIndex = 41;
	public float EmissionStrength = 0.3f;
	#endregion

	#region methods  
	void Start () {
        EventEmitter = this.GetComponent<FMODUnity.StudioEventEmitter>();
        foreach (Renderer mat in shadowParent.GetComponentsInChildren<Renderer>())
        {
            shadowMats.Add(mat);
        }
        // Extras are added only when shadowParent had at least one renderer.
        if(shadowMats.Count > 0)
        {
            foreach(Renderer extraMat in shadowMatsExtra)
            {
                shadowMats.Add(extraMat);
            }
        }
        // Ignored renderers are removed after the extras are added, so an entry can be excluded
        // even if it was also listed as an extra.
        if (shadowMatsIgnore.Count > 0)
        {
            foreach (Renderer ignoreMat in shadowMatsIgnore)
            {
                if (shadowMats.Contains(ignoreMat))
                {
                    shadowMats.Remove(ignoreMat);
                }
            }
        }

        if (lamp.activeSelf || lightOn)
        {
            TurnOnLights();
        }
        else if (!lamp.activeSelf || !lightOn)
        {
            TurnOffLights();
        }
    }

    public void TurnOffLights()
    {
        lamp.gameObject.SetActive(false);
        hoverDisplayName = HoverUI.GetText (hoverUIIndex);
        lightOn = false;
        lightBulb.GetComponent<Renderer>().material.SetFloat("_EmitStrength", 0);
        if(shadowMats.Count > 0)
        {
            foreach(Renderer rend in shadowMats)
            {
                if(rend != null)
                {
                    // Reading materials gives this renderer's own material instances, so the tint
                    // reaches only the listed renderers.
                    foreach(Material mat in rend.materials)
                    {
                        mat.SetColor("_Color", new Color(lightnessOff, lightnessOff, lightnessOff));
                    }
                }
            }
        }
        if (lightswitch)
        {
            if (!cord)
            {
                // A lit wall switch sits at 15 degrees on local X, and it is rotated back only
                // from that pose, so calling this while already off leaves it alone.
                if (Mathf.Approximately(Mathf.Ceil(lightswitch.transform.localEulerAngles.x), 15))
                {
                    lightswitch.Rotate(-30, 0, 0);
                }
            }
        }
    }

    public void TurnOnLights()
    {
        lamp.gameObject.SetActive(true);
        hoverDisplayName = HoverUI.GetText(SwitchOffStringIndex);
        lightOn = true;
        lightBulb.GetComponent<Renderer>().material.SetFloat("_EmitStrength", EmissionStrength);
        if (shadowMats.Count > 0)
        {
            foreach (Renderer rend in shadowMats)
            {
                if (rend != null)
                {
                    foreach (Material mat in rend.materials)
                    {
                        mat.SetColor("_Color", new Color(lightnessOn, lightnessOn, lightnessOn));
                    }
                }
            }
        }
        if (lightswitch)
        {
            if (!cord)
            {
                // Mirrors the check in TurnOffLights: the switch turns from 345 to 15 degrees only
                // when it is in its off pose.
                if (Mathf.Approximately(lightswitch.transform.localEulerAngles.x, 345))
                {
                    lightswitch.Rotate(30, 0, 0);
                }
            }
        }
    }

    public override void Interact()
    {
        // Without a lightswitch transform, no animation or sound plays and only the lights change.
        if (!lightOn && done)
        {
            if (lightswitch)
            {
                if (cord)
                {
                    StartCoroutine(switchPull());
                }
                else
                {
                    if (EventEmitter)
                        EventEmitter.Play();
                }
            }
            TurnOnLights();
        }
        else if (lightOn && done)
        {
            if (lightswitch)
            {
                if (cord)
                {
                    StartCoroutine(switchPull());
                }
                else
                {
                    if (EventEmitter)
                        EventEmitter.Play();
                }
            }
            TurnOffLights();
        }
    }

    IEnumerator switchPull()
    {
        if (EventEmitter)
            EventEmitter.Play();

        done = false;
        float i = 0;
        // The starting height is fixed before the loop, so each frame's drop is measured from it
        // rather than accumulating.
        float Y = lightswitch.position.y;
        while(i < 1)
        {
            // At 3 per second the pull lasts about a third of a second.
            i += Time.deltaTime * 3;
            lightswitch.position = new Vector3(lightswitch.position.x, Y - (wave.Evaluate(i) * 0.1f), lightswitch.position.z);

            yield return new WaitForEndOfFrame();
        }
        done = true;
    }
    #endregion 
}
