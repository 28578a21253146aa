/*
 * Shows the calendar page for a story day by choosing textures and an environmental text line from
 * the day number.
 */
using System.Collections.Generic;
using UnityEngine;

public class CalenderDate : MonoBehaviour
{
    public List<Texture2D> calenderDates = new List<Texture2D>();
    public List<Texture2D> calenderDatesColour = new List<Texture2D>();

    /// <summary>
    /// Day 12, the first story day, gives texture index 0 and text index 2; day 16 gives 4 and 6. A
    /// day below 12 or past the list end throws.
    /// </summary>
    public void UpdateDate(int date)
    {
        //use the given date to decide which texture to use
        GetComponent<Renderer>().material.SetTexture("_MainTex", calenderDates[date - TimeDate.dayOne_12]);

        // The colour texture set is optional and skipped when empty.
        if(calenderDatesColour.Count > 0)
        {
            GetComponent<Renderer>().material.SetTexture("_SecondTex", calenderDatesColour[date - TimeDate.dayOne_12]);
        }

        //environmentalText_LookAtCalendarTrigger
        if (GetComponent<HasEnvironmentalText>())
        {
            GetComponent<HasEnvironmentalText>().textIndex = date - 10;
        }
    }
}
