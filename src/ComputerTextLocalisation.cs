/*
 * On Start, sets the TextMeshPro text to the localised string keyed by menuTextIndex. GetText
 * reads the emails CSV line by line and splits each line on semicolons. For the first row whose
 * first column equals the key, it returns the current language's column with the outer quotes
 * trimmed.
 */
using UnityEngine;
using TMPro;
using System.IO;

public class ComputerTextLocalisation : MonoBehaviour {

    public string menuTextIndex;
    TextMeshProUGUI textMeshPro;

    private void Start()
    {
        textMeshPro = GetComponent<TextMeshProUGUI>();
        textMeshPro.text = GetText(menuTextIndex);
    }

	// This is the key function that allows interactables to change their text when language changes.
	public string GetText(string subIndex)
	{
		string currentSubLocalised = string.Empty;
		string[] data = new string[GlobalReferences.numberOfLanguages + 1];

		StreamReader reader = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-Emails - Data.csv"));

		while ((currentSubLocalised = reader.ReadLine()) != null)
		{
			data = CSVParser.FormatCSV(currentSubLocalised).Split(';');
			if (data[0] == subIndex) // compare to the correct index
			{
				currentSubLocalised = data[GlobalReferences.language];
				currentSubLocalised = currentSubLocalised.TrimStart('"');
				currentSubLocalised = currentSubLocalised.TrimEnd('"');
				break;
			}
		}
		reader.Close();
		// If no row matches, the loop ends when ReadLine returns null, so null is returned.
		return currentSubLocalised;
	}

}
