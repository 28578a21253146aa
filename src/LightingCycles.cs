/*
 * Drives scene lighting from a time of day given in hours from 0 to 24. In ChangeLighting, the
 * ambient colours, skybox cutoff, cloud tint, sun angle and colour, and spotlight and house-light
 * intensities all come from curves and colour keys read at timeOfDay / 24. OnValidate reruns it
 * whenever a value changes in the inspector, and the lerpLighting coroutine steps timeOfDay toward
 * a target time, calling it every frame. convertAndSetTime writes a clock time to the static
 * TimeDate fields, passes it to the listed clocks and calendars, and saves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightingCycles : MonoBehaviour
{
    public bool updateLighting = false;

    [Range(0.0f, 24.0f)]
    public float timeOfDay;
    [Range(1, 365)]
    public float dayOfYear;

    //ambient sky and equator
    [Header("Ambient Sky")]
    public AnimationCurve ambientSkyCurve;
    public AnimationCurve skyboxCurve;
    public Color ambientSkyColour;
    public Color ambientEquatorColour;
    public Color ambientGroundColour;
    public Renderer skyboxMaterial;
    public Material skyboxCloudMaterial;
    public Color morningClouds;
    public Color middayClouds;
    public Color eveningClouds;
    public Color nightClouds;
    
    //sun
    [Header("Directional Light")]
    public GameObject sun;
    public GameObject sunPivot;
    public AnimationCurve dayCycle;
    public AnimationCurve yearCycle;


	//spotlight
	[Header("Spotlights")]
	public AnimationCurve spotlightIntensityCurve;
	public List<Light> spotlights = new List<Light>();


	//house light
	[Header("HouseLights")]
	public AnimationCurve houseLightIntensityCurve;
	public List<Light> houseLights = new List<Light>();
    /// <summary>
    /// Base intensity for each house light, matched by index. ChangeLighting scales each entry by
    /// the curve, so the list needs at least as many entries as houseLights.
    /// </summary>
    public List<float> houseLightIntensities;

    [Header("Colours")]
    public Color morningLight;
    public Color middayLight;
    public Color eveningLight;
    public Color nightLight;

    public float startTime = 9.5f;
    public float startDay = 1.0f;

	public List<ClockHand> clocks = new List<ClockHand>();
	public List<DigitalTime> digitalClocks = new List<DigitalTime>();
	public List<CalenderDate> calenderDates = new List<CalenderDate>();

	// Use this for initialization
	void Awake ()
    {
		// Base intensities are captured only when the scene starts at exactly midnight; otherwise
		// the serialized list is used as it stands.
		if (timeOfDay == 0.0f)
        {
            houseLightIntensities = new List<float>(houseLights.Count);

            for (int i = 0; i < houseLights.Count; i++)
            {
                // The new list starts empty, because the constructor argument only sets capacity,
                // so each pass adds one entry.
                if(houseLightIntensities.Count == i)
                {
                    houseLightIntensities.Add(houseLights[i].intensity);
                }

                houseLightIntensities[i] = houseLights[i].intensity;
            }
		}
    }

    private void OnValidate()
    {
        ChangeLighting();
    }

    public void convertAndSetTime(int hour, int minute, int day, int month, int year)
    {
        //set times and dates
        TimeDate.currentHour = hour;
        TimeDate.currentMinute = minute;
        TimeDate.currentDay = day;
        TimeDate.currentMonth = month;
        TimeDate.currentYear = year;
        // Minutes become a fraction of an hour, so 9:30 gives 9.5. This method does not call
        // ChangeLighting itself.
        timeOfDay = hour + (minute / 60.0f);

        foreach (ClockHand ch in clocks)
		{
			if (ch.gameObject)
				ch.UpdateTime(TimeDate.currentHour, TimeDate.currentMinute);
		}

		foreach (DigitalTime dt in digitalClocks)
		{
			if (dt.gameObject)
				dt.UpdateTime(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.currentDay, TimeDate.currentMonth, TimeDate.currentYear);
		}

		foreach (CalenderDate cd in calenderDates)
		{
			if (cd.gameObject)
				cd.UpdateDate(TimeDate.currentDay);
		}

		SaveManager.Save_TimeAndDate(hour, minute, day, month, year);
	}

	public void ChangeLighting()
    {
        // Every curve is sampled on a 0 to 1 scale, so 18:00 reads the curves at 0.75.
        RenderSettings.ambientSkyColor = ambientSkyColour * ambientSkyCurve.Evaluate(timeOfDay / 24.0f);
        RenderSettings.ambientEquatorColor = ambientEquatorColour * ambientSkyCurve.Evaluate(timeOfDay / 24.0f);
        RenderSettings.ambientGroundColor = ambientGroundColour * ambientSkyCurve.Evaluate(timeOfDay / 24.0f);
        // sharedMaterial edits the material asset itself, so every renderer that uses it changes
        // too.
        skyboxMaterial.sharedMaterial.SetFloat("_Cutoff", skyboxCurve.Evaluate(timeOfDay / 24.0f));

        //note - this will need to be modified if winter or summer tilt changes
        sun.transform.localEulerAngles = new Vector3(dayCycle.Evaluate(timeOfDay / 24.0f) * 360.0f + 2.0f, 0.0f, 0.0f);

		//spotlights
		if(spotlights != null)
		{
			// All spotlights get one shared intensity from the curve, unlike house lights, which
			// each keep their own base value.
			foreach (Light l in spotlights)
			{
				if(l)
					l.intensity = spotlightIntensityCurve.Evaluate(timeOfDay / 24.0f);
			}
		}

		//house lights
		for (int i = 0; i < houseLights.Count; i++)
		{
            // A destroyed or unassigned light is skipped, but its slot in houseLightIntensities
            // still lines up by index.
            if(houseLights[i])
			    houseLights[i].intensity = houseLightIntensities[i] * houseLightIntensityCurve.Evaluate(timeOfDay / 24.0f);
		}
		

        // Colour keys sit at 0, 6, 12 and 18 hours, and each six-hour span between them blends
        // linearly. Exact key hours take the key colour directly. At exactly midnight only the sun
        // and spotlights change, and the cloud tint is left as it was.
        if (timeOfDay == 0.0f)
        {
            sun.GetComponent<Light>().color = nightLight;
			foreach (Light l in spotlights)
			{
				if (l)
					l.color = nightLight;
			}
		}
        else if (timeOfDay > 0 && timeOfDay < 6)
        {
            sun.GetComponent<Light>().color = Color.Lerp(nightLight, morningLight, timeOfDay / 6.0f);

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = Color.Lerp(nightLight, morningLight, timeOfDay / 6.0f);
			}

			skyboxCloudMaterial.SetColor("_Color", Color.Lerp(nightClouds, morningClouds, timeOfDay / 6.0f));
        }
        else if (timeOfDay == 6.0f)
        {
            sun.GetComponent<Light>().color = morningLight;

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = morningLight;
			}
			skyboxCloudMaterial.SetColor("_Color", morningClouds);
        }
        else if (timeOfDay > 6 && timeOfDay < 12)
        {
            // For timeOfDay 9, (9 - 6) / 6 = 0.5, which is halfway from morning to midday.
            sun.GetComponent<Light>().color = Color.Lerp(morningLight, middayLight, (timeOfDay - 6.0f) / 6.0f);

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = Color.Lerp(morningLight, middayLight, (timeOfDay - 6.0f) / 6.0f);
			}

			skyboxCloudMaterial.SetColor("_Color", Color.Lerp(morningClouds, middayClouds, (timeOfDay - 6.0f) / 6.0f));
        }
        else if (timeOfDay == 12.0f)
        {
            sun.GetComponent<Light>().color = middayLight;

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = middayLight;
			}
			skyboxCloudMaterial.SetColor("_Color", middayClouds);

        }
        else if (timeOfDay > 12 && timeOfDay < 18)
        {
            sun.GetComponent<Light>().color = Color.Lerp(middayLight, eveningLight, (timeOfDay - 12.0f) / 6.0f);

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = Color.Lerp(middayLight, eveningLight, (timeOfDay - 12.0f) / 6.0f);
			}

			skyboxCloudMaterial.SetColor("_Color", Color.Lerp(middayClouds, eveningClouds, (timeOfDay - 12.0f) / 6.0f));
        }
        else if (timeOfDay == 18.0f)
        {
            sun.GetComponent<Light>().color = eveningLight;

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = eveningLight;
			}
			skyboxCloudMaterial.SetColor("_Color", eveningClouds);
        }
        else
        {
            // Covers every time above 18, including 24, where the blend factor reaches 1 and gives
            // the night colour.
            sun.GetComponent<Light>().color = Color.Lerp(eveningLight, nightLight, (timeOfDay - 18.0f) / 6.0f);

			foreach (Light l in spotlights)
			{
				if (l)
					l.color = Color.Lerp(eveningLight, nightLight, (timeOfDay - 18.0f) / 6.0f);
			}
			skyboxCloudMaterial.SetColor("_Color", Color.Lerp(eveningClouds, nightClouds, (timeOfDay - 18.0f) / 6.0f));
        }
    }

    /// <summary>
    /// Animates from the start time to the end time over about 1 / rate seconds, relighting every
    /// frame. Equal start and end times do nothing. The clock state is written only at the end, and
    /// only when setTimeAtEnd is true.
    /// </summary>
    public IEnumerator lerpLighting(int hourStart, int minuteStart, int hourEnd, int minuteEnd, float rate, int day, int month, int year, bool setTimeAtEnd)
    {
        if (hourEnd != hourStart || minuteEnd != minuteStart)
        {
            float i = 0.0f;
            float TODStart = hourStart + (minuteStart / 60.0f);
            float TODEnd = hourEnd + (minuteEnd / 60.0f);
            // a time-lapse runs forwards: one that ends at an earlier time of day runs through midnight
            if (TODEnd < TODStart)
                TODEnd += 24.0f;

            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;

                // i is clamped to 1 so the last frame lands exactly on the end time.
                if (i > 1.0f)
                {
                    i = 1.0f;
                }

                timeOfDay = Mathf.Lerp(TODStart, TODEnd, i);
                // Example: 22:30 to 1:15 runs from 22.5 to 25.25, and at i = 1 the value 25.25
                // wraps to 1.25.
                if (timeOfDay > 24.0f)
                    timeOfDay -= 24.0f;
                ChangeLighting();
                yield return new WaitForEndOfFrame();
            }

            if(setTimeAtEnd)
            {
                convertAndSetTime(hourEnd, minuteEnd, day, month, year);
            }
        }
    }
}
