/*
 * Each property reads or writes one PlayerPrefs key and falls back to a default when the key is
 * unset. A fresh save therefore starts at level 1 with no coins or eggs, ads not removed and
 * nothing owned. All level queries go through GetLevel, which parses the level file on first use
 * and then serves the cached rows by 1-based level number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saved progress, kept in PlayerPrefs, and the level data, read once from Resources/LevelData: one
/// line a level, its speed, its length, then its platforms as TYPE or TYPE:SKILL. Item statuses hold
/// one digit an item: '0' not owned, '1' owned, '2' equipped.
/// </summary>
public class GameData
{
    /// <summary>
    /// Holds one entry for each level line, split into its fields; GetLevel fills it.
    /// </summary>
    static List<string[]> levels;

    public static string LevelScore
    {
        get { return PlayerPrefs.GetString("LevelScore", string.Empty); }
        set { PlayerPrefs.SetString("LevelScore", value); }
    }

    public static int CurrentLevelNum
    {
        get { return PlayerPrefs.GetInt("CurrentLevelNum", 1); }
        set { PlayerPrefs.SetInt("CurrentLevelNum", value); }
    }

    public static int GoldCoinNumber
    {
        get { return PlayerPrefs.GetInt("GoldCoinNumber", 0); }
        set { PlayerPrefs.SetInt("GoldCoinNumber", value); }
    }

    public static int EasterEggsNumber
    {
        get { return PlayerPrefs.GetInt("EasterEggsNumber", 0); }
        set { PlayerPrefs.SetInt("EasterEggsNumber", value); }
    }

    public static bool IsAdRemoved
    {
        get { return PlayerPrefs.GetInt("IsAdRemoved", 0) == 1; }
        // Stored as 1 or 0; any other stored number reads as false.
        set { PlayerPrefs.SetInt("IsAdRemoved", value ? 1 : 0); }
    }

    public static int CurrentEquippedHat
    {
        get { return PlayerPrefs.GetInt("CurrentEquippedHat", 0); }
        set { PlayerPrefs.SetInt("CurrentEquippedHat", value); }
    }

    public static int CurrentEquippedWing
    {
        get { return PlayerPrefs.GetInt("CurrentEquippedWing", 0); }
        set { PlayerPrefs.SetInt("CurrentEquippedWing", value); }
    }

    /// <summary>
    /// Position 0 of each string is the first item.
    /// </summary>
    public static string HatStatus { get { return PlayerPrefs.GetString("HatStatus", "00000"); } }
    public static string WingStatus { get { return PlayerPrefs.GetString("WingStatus", "00000"); } }
    public static string SuitStatus { get { return PlayerPrefs.GetString("SuitStatus", "000"); } }
    public static string FreeStatus { get { return PlayerPrefs.GetString("FreeStatus", "000"); } }

    public static void SetHatStatus(int index, int status) { SetDigit("HatStatus", HatStatus, index, status); }
    public static void SetWingStatus(int index, int status) { SetDigit("WingStatus", WingStatus, index, status); }
    public static void SetSuitStatus(int index, int status) { SetDigit("SuitStatus", SuitStatus, index, status); }
    public static void SetFreeStatus(int index, int status) { SetDigit("FreeStatus", FreeStatus, index, status); }

    static void SetDigit(string key, string all, int index, int status)
    {
        // Replaces one character: index 2 with status 1 turns "00000" into "00100". An index past
        // the end of the string throws.
        PlayerPrefs.SetString(key, all.Remove(index, 1).Insert(index, status.ToString()));
    }

    public static List<NFNDPlatform> GetLevelData(int level)
    {
        List<NFNDPlatform> platforms = new List<NFNDPlatform>();
        string[] fields = GetLevel(level);
        // Fields 0 and 1 are the speed and the length, so platforms start at field 2. "SPACE:GD"
        // gives type SPACE and skill GD, while a bare "FENCE" gives an empty skill.
        for (int i = 2; i < fields.Length; i++)
        {
            string[] parts = fields[i].Split(':');
            platforms.Add(new NFNDPlatform { platformType = parts[0], skillType = parts.Length > 1 ? parts[1] : string.Empty });
        }
        return platforms;
    }

    public static float GetLevelSpeed(int level)
    {
        // Uses the invariant culture, so a dot is the decimal mark whatever the locale.
        return float.Parse(GetLevel(level)[0], CultureInfo.InvariantCulture);
    }

    public static int GetLevelLength(int level)
    {
        return int.Parse(GetLevel(level)[1]);
    }

    static string[] GetLevel(int level)
    {
        // Parsing depends on the flag in Global; while the flag is true, the cached list is used
        // as it stands.
        if (!Global.isLevelDataLoaded)
        {
            levels = new List<string[]>();
            TextAsset data = Resources.Load("LevelData") as TextAsset;
            // Blank lines are dropped and each line is trimmed, so a trailing newline or carriage
            // return adds no level and no field.
            foreach (string line in data.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                levels.Add(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Global.isLevelDataLoaded = true;
        }
        // Level 1 is the first line, and a level outside 1 to the line count throws.
        return levels[level - 1];
    }
}
