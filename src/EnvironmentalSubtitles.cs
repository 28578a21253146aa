/*
 * Looks up localised environmental text by integer index in a streaming-assets CSV. It returns the
 * current language's column, with outer quotes trimmed, from the first row whose first column
 * equals the index as a string.
 */
using System.IO;
using UnityEngine;

public static class EnvironmentalSubtitles
{
	public static string GetText(int subIndex)
	{
		string currentSubLocalised = string.Empty;
		string[] data = new string[GlobalReferences.numberOfLanguages + 1];

		StreamReader reader = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-EnvironmentalText - Data.csv"));

		while ((currentSubLocalised = reader.ReadLine()) != null)
		{
			data = CSVParser.FormatCSV(currentSubLocalised).Split(';');
			if (data[0] == subIndex.ToString()) // compare to the correct index
			{
				currentSubLocalised = data[GlobalReferences.language];
				currentSubLocalised = currentSubLocalised.TrimStart('"');
				currentSubLocalised = currentSubLocalised.TrimEnd('"');
				break;
			}
		}
		reader.Close();
		// Returns null when no row matches.
		return currentSubLocalised;
	}
}
