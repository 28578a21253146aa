/*
 * Shows subtitles in one of two on-screen boxes, one line at a time, reading each line's text from
 * a semicolon-split CSV in streaming assets. A caller passes a box number, a list of subtitle ids
 * and matching wait times. A coroutine shows each id in turn, waits for either the time or a named
 * flag, then hides the box. The public flag fields release condition waits when set to true. The
 * showing flags mirror whether each box is currently visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

public class AudioSubManager : MonoBehaviour
{
    public GameObject subBoxTop;
    public GameObject subBoxBottom;

    public TextMeshProUGUI subHighlightTextTop;
    public TextMeshProUGUI subTextTop;

    public TextMeshProUGUI subHighlightTextBottom;
    public TextMeshProUGUI subTextBottom;

    public bool audioSubsOn;
    public DisplayMemories_FPC displayMemories;

    public bool dylanTheme = false;

    public bool alarmClockPressed = false;

    public bool phoneRinging = false;

    public bool tapRunning = false;

    public bool radioPlaying = false;

    public bool seventiesFlashback = false;

    public bool subtitleBox0Showing = false;
    public bool subtitleBox1Showing = false;

    /// <summary>
    /// Does nothing while audio subtitles are off. Without a condition, waitSeconds needs at least
    /// as many entries as subIndex. With a condition, every line waits on the same flag.
    /// </summary>
    public void showAudioSub(int subtitleBox, List<int> subIndex, List<int> waitSeconds, bool waitUntilCondition = false, string condition = "")
    {
        if (audioSubsOn)
        {
            StartCoroutine(runAudioSub(subtitleBox, subIndex, waitSeconds, waitUntilCondition, condition));
        }
    }

    /// <summary>
    /// Any subtitleBox other than 0 uses the bottom box. The box is hidden after each line and
    /// shown again for the next, so lines replace each other rather than stack.
    /// </summary>
    IEnumerator runAudioSub(int subtitleBox, List<int> subIndex, List<int> waitSeconds, bool waitUntilCondition, string condition)
    {
        for (int i = 0; i < subIndex.Count; i++)
        {
            if (subtitleBox == 0)
            {
                subBoxTop.SetActive(true);
                subTextTop.text = GetText(subIndex[i]);
                // The highlight copy gets a mark tag in front so TextMeshPro draws a background
                // behind the same text. Each GetText call rereads the CSV.
                subHighlightTextTop.text = "<mark=#000000>" + GetText(subIndex[i]);
                subtitleBox0Showing = true;
            }
            else
            {
                subBoxBottom.SetActive(true);
                subTextBottom.text = GetText(subIndex[i]);
                subHighlightTextBottom.text = "<mark=#000000>" + GetText(subIndex[i]);
                subtitleBox1Showing = true;
            }

            // A non-empty condition replaces the timed wait for every line. An unrecognised name
            // matches no branch, so the line is hidden again in the same frame. Flags are not
            // reset here, so a flag that is already true ends the wait at once.
            if ((condition != null) && (condition != string.Empty))
            {
                if (condition == "dylanTheme")
                {
                    yield return new WaitUntil(() => dylanTheme == true);
                }
                else if (condition == "alarmClockPressed")
                {
                    yield return new WaitUntil(() => alarmClockPressed == true);
                }
                else if (condition == "phoneRinging")
                {
                    yield return new WaitUntil(() => phoneRinging == true);
                }
                else if (condition == "tapRunning")
                {
                    yield return new WaitUntil(() => tapRunning == true);
                }
                else if (condition == "radioPlaying")
                {
                    yield return new WaitUntil(() => radioPlaying == true);
                }
                else if (condition == "seventiesFlashback")
                {
                    yield return new WaitUntil(() => seventiesFlashback == true);
                }
            }
            else
            {
                yield return new WaitForSeconds(waitSeconds[i]);
            }


            if (subtitleBox == 0)
            {
                subBoxTop.SetActive(false);
                subtitleBox0Showing = false;
            }
            else
            {
                subBoxBottom.SetActive(false);
                subtitleBox1Showing = false;
            }
        }
    }

    /// <summary>
    /// Scans the CSV from the top for the first row whose first field equals the id. It returns
    /// that row's field at the current language index, with surrounding quotes trimmed. All four
    /// text components are reset to normal style first and set to italic only on a match. With no
    /// match, the loop ends when ReadLine returns null, so null is returned.
    /// </summary>
    string GetText(int subIndex)
    {
        subTextTop.fontStyle = FontStyles.Normal;
        subHighlightTextTop.fontStyle = FontStyles.Normal;
        subTextBottom.fontStyle = FontStyles.Normal;
        subHighlightTextBottom.fontStyle = FontStyles.Normal;
        string texttoshow = string.Empty;
        string[] SubsArray = new string[GlobalReferences.numberOfLanguages + 1];
        StreamReader sr = new StreamReader(System.IO.Path.Combine(Application.streamingAssetsPath, "BIF-AudioSubtitles - Data.csv"));
        while ((texttoshow = sr.ReadLine()) != null)
        {
            // The id is compared as text, so a row id written as 05 would not match 5.
            SubsArray = CSVParser.FormatCSV(texttoshow).Split(';');
            
            if (SubsArray[0] == subIndex.ToString())
            {
                texttoshow = SubsArray[GlobalReferences.language].TrimStart('"').TrimEnd('"');

                subTextTop.fontStyle = FontStyles.Italic;
                subHighlightTextTop.fontStyle = FontStyles.Italic;

                subTextBottom.fontStyle = FontStyles.Italic;
                subHighlightTextBottom.fontStyle = FontStyles.Italic;
                break;
            }
        }
        sr.Close();
        return texttoshow;
    }
}
