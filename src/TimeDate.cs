/*
 * Holds the live story clock and the fixed times each chapter is set to, as static fields shared
 * by every clock, calendar and screen. The current fields start at the day one values and can be
 * reassigned at run time. ClockHand and DigitalTime read them only in Start and otherwise take
 * explicit values.
 */
using UnityEngine;

public static class TimeDate
{
    /// <summary>
    /// Mutable story time; the start values below hold the same initial numbers.
    /// </summary>
    public static int currentYear = 2001;
    public static int currentMonth = 7;
    public static int currentDay = 12;
    public static int currentHour = 9;
    public static int currentMinute = 10;

    public static int hallwaySurrealMinute = 0; //this accounts for the extra minutes that pass while going through the hallway for a while

    //time permanence
    [Header("Start Time")]
    public static int startYear = 2001;
    /// <summary>
    /// Day numbers run 12 to 16 across the five story days, matching CalenderDate, which subtracts
    /// 12 to pick a page and 10 to pick a text line.
    /// </summary>
    public static int dayOne_12 = 12;
    public static int startMonth = 7;
    public static int startHour = 9;
    public static int startMinute = 10;

    [Header("Bathroom Loop Time")]
    public static int dayTwo_13 = 13;
    public static int bathroomLoopHour = 4;
    public static int bathroomLoopMinute = 31;

    [Header("Alarm Clock Time")]
    public static int alarmClockHour = 8;
    public static int alarmClockMinute = 30;

    [Header("Birdbath Timelapse")]
    public static int birdbathEndHour = 18;
    public static int birdbathEndMinute = 24;

    [Header("Post Starmap Time")]
    public static int dayThree_14 = 14;
    public static int postStarmapHour = 13;
    public static int postStarmapMinute = 28;

    [Header("Kettle Timelapse")]
    public static int kettleEndHour = 20;
    public static int kettleEndMinute = 21;

    [Header("Post Telescope Time")]
    public static int dayFour_15 = 15;
    public static int postTelescopeHour = 11;
    public static int postTelescopeMinute = 45;

    [Header("Chessboard Timelapse")]
    public static int chessboardEndHour = 17;
    public static int chessboardEndMinute = 40;

    [Header("70s Time")]
    public static int seventiesYear = 1969;
    public static int seventiesMonth = 11;
    public static int seventiesDay = 15;
    public static int seventiesHour = 20;
    public static int seventiesMinute = 38;

    [Header("Post 70s Time")]
    public static int postSeventiesHour = 17;
    public static int postSeventiesMinute = 42;

    [Header("Dinner Timelapse")]
    public static int dinnerHour = 22;
    public static int dinnerMinute = 48;

    [Header("Hallway Time")]
    public static int dayFive_16 = 16;
    public static int hallwayHour = 20;
    public static int hallwayMinute = 12;

    /// <summary>
    /// Set past the 0 to 23 range: ClockHand turns the hour hand 720 degrees, the same position as
    /// 0, and DigitalTime shows 12.
    /// </summary>
    [Header("Hallway Surreal Time")]
    public static int hallwaySurrealHour = 24;

    [Header("Lounge Time")]
    public static int loungeHour = 9;
    public static int loungeMinute = 2;

    [Header("Garden Time")]
    public static int gardenHour = 14;
    public static int gardenMinute = 22;
}
