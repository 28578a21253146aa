using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;

public class Subtitles : MonoBehaviour
{
    public Image image;
    public TextMeshProUGUI text;

    public void TurnOnSubtitle(int index)
    {
        //turn on panel and text
        image.enabled = true;
        text.enabled = true;

        //change text to object name
        text.text = GetText(index);
    }

    public void TurnOffSubtitle()
    {
        //turn off panel and text
        image.enabled = false;
        text.enabled = false;
    }

    private string GetText(int subIndex)
    {
        string subtitle = string.Empty;
        string[] data = new string[GlobalReferences.numberOfLanguages + 1];

        using (StreamReader reader = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-ObjectSubtitles - Data.csv")))
        {
            //Moves to next line if not equal to null
            while ((subtitle = reader.ReadLine()) != null)
            {
                //Splits file into a string array
                data = CSVParser.FormatCSV(subtitle).Split(';');

                //Loops through each line of data while comparing it to the int subIndex
                if (data[0] == subIndex.ToString())
                {
                    //Gets selected language subtitle (or order number)
                    subtitle = data[GlobalReferences.language].TrimStart('"').TrimEnd('"');
                    break;
                }
            }
        }
        return subtitle;
    }
}
