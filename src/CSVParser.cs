using System;
using UnityEngine;
public static class CSVParser  {

    // For formatting strings from .csv files.
	public static string FormatCSV(string line) {

        // Check to see if there are any comma characters that SHOULD be in indivdual columns.
        // If not, we replace them with semi-colons ";".
        if(!line.Contains("\"")) {
            line = line.Replace(',', ';');

        } else {
            // Check if there are any commas/semi-colons we want
            // to keep in the text.
            int startIndex = 0;        // Start search of " indices
            bool done = false;         // Are we finished?
            int openQuoteIndex = 0;     // Starting quote index.
            int closingQuoteIndex = 0;  // Ending quote index.

            string formattedLine = String.Empty;
            while(!done) {

                openQuoteIndex = line.IndexOf('"', startIndex);
                closingQuoteIndex = line.IndexOf('"', openQuoteIndex + 1);


                // Using the opening quote index, create a substring leading upto, BUT NOT
                // INCLUDING that index.
                formattedLine += line.Substring(startIndex, openQuoteIndex - startIndex).Replace(',', ';'); 

                // Using the opening quote index, create a substring leading to AND
                // INCLUDING that index.
                formattedLine += line.Substring(openQuoteIndex, closingQuoteIndex - openQuoteIndex);

                // Check to see if the current quoted string has another quoted string next to it.
                // If yes, then we reset the starting quote index to the start of the next string (after a comma).
                // If not, we calculate the final comma, and add it.
                if(line.LastIndexOf('"', line.Length - 1) != (line.IndexOf('"', openQuoteIndex + 1))) {
                    startIndex = closingQuoteIndex + 1;
                } else {
                    done = true;
                }


            }

            // Get last index before end for ending sentence
            if (closingQuoteIndex < line.Length - 1)
            {
                formattedLine += line.Substring(closingQuoteIndex + 1, line.Length - closingQuoteIndex - 1).Replace(',', ';');
            }

            line = formattedLine;
        }
        

        return line;
    }
}
