/*
 * Sets its text from the row of the menu CSV whose first field equals menuTextIndex, using column
 * GlobalReferences.language.
 */
using System;
using System.IO;
using UnityEngine;
using TMPro;

public class MenuTextLocalisation : MonoBehaviour
{
    public int menuTextIndex;
    TextMeshProUGUI textMeshPro;

    void Start()
    {
        textMeshPro = GetComponent<TextMeshProUGUI>();
        textMeshPro.text = GetText(menuTextIndex);
    }

    public string GetText(int subIndex)
    {
        string line = string.Empty;
        string[] strArray = new string[GlobalReferences.numberOfLanguages + 1];
        using StreamReader sr = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-Menu - Data.csv"));
        while ((line = sr.ReadLine()) != null)
        {
            strArray = CSVParser.FormatCSV(line).Split(';');
            // Column 0 holds the row id, so language columns start at 1. If no row matches, line
            // ends as null and null is returned.
            if (strArray[0] == subIndex.ToString())
            {
                line = strArray[GlobalReferences.language].TrimStart('"').TrimEnd('"');
                break;
            }
        }
        return line;
    }
}
