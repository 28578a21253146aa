/*
 * Starts the Dylan theme and its subtitles, then disables this trigger. Leaving the trigger calls
 * DylanTheme, which skips playback when the dylanThemeMBed key is already saved.
 * DylanThemeSaveManager always plays, waiting 0.2 seconds before the subtitles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class StudyDylanThemeTrigger : InteractableTrigger
{
	public ConcertProgramme concertProgramme;

	public AudioSubManager audioSubManager;
	//Variables for subs on/off logic
	public List<int> audioSubIndex = new List<int>();
	public List<int> audioSubWaitForSeconds = new List<int>();

	public override void ExitInteraction()
	{
		DylanTheme();
	}
	
	public void DylanTheme()
	{
		if (!PlayerPrefs.HasKey("dylanThemeMBed"))
		{
			concertProgramme.BeginDylanTheme(false);
			audioSubManager.showAudioSub(0, audioSubIndex, audioSubWaitForSeconds, true, "dylanTheme");
		}

		// The object is disabled even when playback was skipped.
		gameObject.SetActive(false);
	}

	public System.Collections.IEnumerator DylanThemeSaveManager()
	{
		concertProgramme.BeginDylanTheme(false);
		yield return new WaitForSeconds(0.2f);
		audioSubManager.showAudioSub(0, audioSubIndex, audioSubWaitForSeconds, true, "dylanTheme");
		gameObject.SetActive(false);
	}
}
