/*
 * Stores small progress counters and per-slot daily and timed entries in PlayerPrefs through
 * static getters and setters, so the values persist between sessions under fixed key names.
 */
using UnityEngine;

public class TmpSaveData
{
    const string key_onlineTime = "key_onlineTime";
    const string key_dailyProgress = "key_dailyProgress";
    const string key_timeProgress = "key_timeProgress";
    const string key_currentTimeNum = "key_currentTimeNum";
    const string key_playGameTimes = "key_playGameTimes";
    const string key_settlementPoint = "key_settlementPoint";
    const string key_buyRandomProp = "key_buyRandomProp";
    const string key_daily = "key_daily";
    const string key_time = "key_time";

    public static int settlementPoint
    {
        get { return PlayerPrefs.GetInt(key_settlementPoint,0); }
        set { PlayerPrefs.SetInt(key_settlementPoint,value); }
    }

    public static int playGameTimes
    {
        get { return PlayerPrefs.GetInt(key_playGameTimes,0); }
        set { PlayerPrefs.SetInt(key_playGameTimes,value); }
    }
    public static int currentTimeNum
    {
        // Defaults to -1 when never stored, while the other counters default to 0.
        get { return PlayerPrefs.GetInt(key_currentTimeNum,-1); }
        set { PlayerPrefs.SetInt(key_currentTimeNum,  value); }
    }

    public static int buyRandomProp
    {
        get { return PlayerPrefs.GetInt(key_buyRandomProp, 0); }
        set { PlayerPrefs.SetInt(key_buyRandomProp, value); }
    }
    public static float onlineTime
    {
        get { return PlayerPrefs.GetFloat(key_onlineTime, 0); }
        set { PlayerPrefs.SetFloat(key_onlineTime, value);}
    }

    public static void setSaveData(string key, int count)
    {
        // Adds to the stored value instead of replacing it: a stored 3 with a count of 2 leaves 5.
        // A missing key counts as 0, and clearData resets the value to 0.
        PlayerPrefs.SetInt(key, count + getSavaData(key));
    }

    public static int getSavaData(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void clearData(string key)
    {
        PlayerPrefs.SetInt(key, 0);
    }

    public static void setDailyID(int key, int id)
    {
        // Slot keys are the prefix followed by the number, so slot 3 is stored as key_daily3. An
        // unset slot reads back as 0.
        PlayerPrefs.SetInt(key_daily + key, id);
    }
    public static int getDailyID(int key)
    {
        return PlayerPrefs.GetInt(key_daily + key);
    }

    public static void setDailyProgress(int key, float progress)
    {
        PlayerPrefs.SetFloat(key_dailyProgress + key, progress);
    }

    public static float getDailyProgress(int key)
    {
        return PlayerPrefs.GetFloat(key_dailyProgress + key);
    }


	/// <summary>
	/// The timed entries use the same scheme with the key_time and key_timeProgress prefixes, and
	/// both read 0 when unset.
	/// </summary>
	public static void setTimeID(int key, int id)
	{
		PlayerPrefs.SetInt(key_time + key, id);
	}
	public static int getTimeID(int key)
	{
		return PlayerPrefs.GetInt(key_time + key);
	}
	public static void setTimeProgress(int key, float progress)
	{
		PlayerPrefs.SetFloat(key_timeProgress + key, progress);
	}
	public static float getTimeProgress(int key)
	{
		return PlayerPrefs.GetFloat(key_timeProgress + key);
	}
}
