/*
 * Toggles a lamp GameObject, the switch rotation, the bulb emission and the hover text together,
 * with lightOn as the record of state; Start aligns them with the lamp's scene state, and Interact
 * plays a sound before toggling.
 */
using UnityEngine;

public class Lightswitch : InteractableObject
{
    #region variables  
    public Transform lightswitch;
    public GameObject lamp;
    public Renderer lightBulb;
    public bool lightOn;
    private FMODUnity.StudioEventEmitter FMODEvent;
	/// <summary>
	/// Hover text index shown while the light is on; hoverUIIndex is shown while it is off.
	/// </summary>
	public int SwitchOffStringIndex = 41;
	public float EmissionStrength = 0.3f;
	#endregion

	#region methods  
	void Start () {
        FMODEvent = this.GetComponent<FMODUnity.StudioEventEmitter>();

        // An active lamp or a preset lightOn both count as on; the switch gets the same 30 degree
        // rotation that LightSwitch applies when turning on.
        if (lamp.activeSelf || lightOn)
        {
			hoverDisplayName = HoverUI.GetText (SwitchOffStringIndex);
			lightOn = true;
            lamp.SetActive(true);
            if (lightBulb)
                lightBulb.GetComponent<Renderer>().material.SetFloat("_EmitStrength", EmissionStrength);
            if (lightswitch)
                lightswitch.Rotate(30, 0, 0);
        }
        else if (!lamp.activeSelf || !lightOn)
        {
			hoverDisplayName = HoverUI.GetText (hoverUIIndex);
			lightOn = false;
            if (lightBulb)
                lightBulb.GetComponent<Renderer>().material.SetFloat("_EmitStrength", 0);
        }
    }

    public override void Interact()
    {
        if (FMODEvent)
            FMODEvent.Play();

        LightSwitch();
    }

    public void LightSwitch()
    {
        // The two branches rotate the switch 30 degrees in opposite directions, so the on and off
        // poses stay 30 degrees apart as long as every change goes through here.
        if (!lightOn)
        {
            if (lightswitch)
            {
                lightswitch.Rotate(30, 0, 0);
            }
            lamp.gameObject.SetActive(true);
			hoverDisplayName = HoverUI.GetText (SwitchOffStringIndex);
			lightOn = true;
            if (lightBulb)
                lightBulb.GetComponent<Renderer>().material.SetFloat("_EmitStrength", EmissionStrength);
        } 
        else if (lightOn)
        {
            if (lightswitch)
            {
                lightswitch.Rotate(-30, 0, 0);
            }
            lamp.gameObject.SetActive(false);
			hoverDisplayName = HoverUI.GetText (hoverUIIndex);
			lightOn = false;
            if (lightBulb)
                lightBulb.GetComponent<Renderer>().material.SetFloat("_EmitStrength", 0);
        }
    }
    #endregion 
}
