/*
 * Turns a clock's hour and minute hands to a given time about one chosen local axis, and shows the
 * shared story time from TimeDate on start.
 */
using UnityEngine;

public class ClockHand : MonoBehaviour
{
    public GameObject hourHand;
    public GameObject minuteHand;
    public bool anticlockwise = false;
    public string axis = "x";
    public Vector3 startHourAxis = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 startMinuteAxis = new Vector3(0.0f, 0.0f, 0.0f);

    // Start is called before the first frame update
    void Start()
    {
        // Reads TimeDate once; later changes to the story time need another UpdateTime call.
        UpdateTime(TimeDate.currentHour, TimeDate.currentMinute);
    }

    public void UpdateTime(int hour, int minute)
    {
        // The minute hand turns 6 degrees per minute. The hour hand turns 30 per hour plus half a
        // degree per minute, with integer division, so 4:31 gives 186 and 120 + 15 = 135. The
        // other two Euler angles come from the start vectors, and anticlockwise negates the turn.
        // Any axis value other than x, y or z leaves the hands as they are.
        if(axis == "x")
        {
            minuteHand.transform.localRotation = Quaternion.Euler(anticlockwise ? -6 * minute : 6 * minute, startMinuteAxis.y, startMinuteAxis.z);
            hourHand.transform.localRotation = Quaternion.Euler(anticlockwise ? -30 * hour - minute / 2 : 30 * hour + minute / 2, startHourAxis.y, startHourAxis.z);
        }
        else if (axis == "y")
        {
            minuteHand.transform.localRotation = Quaternion.Euler(startMinuteAxis.x, anticlockwise ? -6 * minute : 6 * minute, startMinuteAxis.z);
            hourHand.transform.localRotation = Quaternion.Euler(startHourAxis.x, anticlockwise ? -30 * hour - minute / 2 : 30 * hour + minute / 2, startHourAxis.z);
        }
        else if (axis == "z")
        {
            minuteHand.transform.localRotation = Quaternion.Euler(startMinuteAxis.x, startMinuteAxis.y, anticlockwise ? -6 * minute : 6 * minute);
            hourHand.transform.localRotation = Quaternion.Euler(startHourAxis.x, startHourAxis.y, anticlockwise ? -30 * hour - minute / 2 : 30 * hour + minute / 2);
        }
    }
}
