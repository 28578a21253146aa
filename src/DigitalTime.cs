/*
 * Formats the story time and date into the computer screen text as hour:minute day/month/year.
 */
using UnityEngine;
using TMPro;

public class DigitalTime : MonoBehaviour
{
    public TextMeshProUGUI computerTime;

    // Start is called before the first frame update
    void Start()
    {
        UpdateTime(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.currentDay, TimeDate.currentMonth, TimeDate.currentYear);
    }

    public void UpdateTime(int hour, int minute, int day, int month, int year)
    {
        string trueHour = string.Empty;
        // Twelve-hour display with no AM or PM marker: hour 20 shows as 8.
        if(hour < 12)
        {
            trueHour = (hour == 0 ? 12 : hour).ToString();
        }
        else
        {
            trueHour = (hour == 12 ? 12 : hour - 12).ToString();
        }

        string trueDay = string.Empty;
        string trueMonth = string.Empty;

        if (day < 10)
        {
            trueDay = "0" + day.ToString();
        }
        else
        {
            trueDay = day.ToString();
        }
        
        if (month < 10)
        {
            trueMonth = "0" + month.ToString();
        }
        else
        {
            trueMonth = month.ToString();
        }

        // Minutes, days and months below 10 get a leading zero, so hour 9, minute 5, day 12, month
        // 7, year 2001 shows as 9:05 12/07/2001.
        string trueMinute = minute >= 0 && minute < 10 ? "0" + minute.ToString() : minute.ToString();

        computerTime.text = trueHour + ":" + trueMinute + " " + trueDay + "/" + trueMonth + "/" + year.ToString();
    }
}
