/*
 * Tracks Steam achievements in a static table and sets them through SteamUserStats, using each
 * Achievement enum value's name as the Steam API name. Initialise reads the current unlocked state
 * of every entry into its m_bAchieved flag, and Unlock sets the local flag before asking Steam to
 * set the achievement.
 */
using UnityEngine;
using System;
using Steamworks;

public static class UnlockAchievement
{
    private static void Initialise()
    {
        foreach (Achievement_t ach in m_Achievements)
        {
            // Achievement_t is a class, so the out argument writes straight into the table entry's
            // field.
            SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
        }
    }

    private static void Unlock(Achievement achievement)
    {
        // The enum value is used as the array index, so the entry order must match the enum's
        // integer values, with SHEETMUSIC first and ACHIEVEMENT_TWO second.
        m_Achievements[(int)achievement].m_bAchieved = true;

        SteamUserStats.SetAchievement(m_Achievements[(int)achievement].m_eAchievementID.ToString());
    }

    private static Achievement_t[] m_Achievements = new Achievement_t[]
    {
        new Achievement_t(Achievement.SHEETMUSIC, "Sheet Music", string.Empty), new Achievement_t(Achievement.ACHIEVEMENT_TWO, "Achievement Two", string.Empty)
    };

    
}

public class Achievement_t
{
    public Achievement m_eAchievementID;
    public string m_strName;
    public string m_strDescription;
    public bool m_bAchieved;

    /// <summary>
    /// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
    /// </summary>
    /// <param name="achievementID">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
    /// <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
    /// <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
    public Achievement_t(Achievement achievementID, string name, string desc)
    {
        m_eAchievementID = achievementID;
        m_strName = name;
        m_strDescription = desc;
        // Every entry starts as not achieved until Initialise or Unlock changes it.
        m_bAchieved = false;
    }
}
