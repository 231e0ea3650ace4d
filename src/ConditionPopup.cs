/*
 * Decides whether the popup keyed by m_PrefKey may appear, using PlayerPrefs to keep a "not today"
 * flag and the server time at which it was set. CheckOneDay compares that saved time with
 * StartMain.serverTime by calendar day. OnNotShowToday writes or clears the flag only while
 * CheckOneDay still allows showing.
 */
using System;
using System.Globalization;
using UnityEngine;

public class ConditionPopup : MonoBehaviour
{
	public void OnNotShowToday(bool _value)
	{
		// When one-day mode is off, or the popup is already suppressed for today, the toggle
		// changes nothing.
		if (!this.CheckOneDay())
		{
			return;
		}
		if (_value)
		{
			PlayerPrefs.SetInt(this.m_PrefKey, 1);
			PlayerPrefs.SetString(this.GetDateKey(), this.GetCurServerTime().ToString());
		}
		else
		{
			PlayerPrefs.SetInt(this.m_PrefKey, 0);
		}
	}

	public bool CheckOneDay()
	{
		if (!this.isOneDayPop)
		{
			return false;
		}
		// The "Empty" default means no time was ever saved, so showing is allowed.
		string savedDate = PlayerPrefs.GetString(this.GetDateKey(), "Empty");
		if (string.Equals(savedDate, "Empty"))
		{
			return true;
		}
		DateTime dateTime = Convert.ToDateTime(savedDate);
		DateTime curServerTime = this.GetCurServerTime();
		// Only year, month and day are compared, so a flag saved at 23:59 stops applying at the
		// next server-day change.
		if (dateTime.Year != curServerTime.Year || dateTime.Month != curServerTime.Month || dateTime.Day != curServerTime.Day)
		{
			return true;
		}
		// On the same day, the popup shows unless the flag is positive.
		return PlayerPrefs.GetInt(this.m_PrefKey, 0) <= 0;
	}

	private string GetDateKey()
	{
		return this.m_PrefKey + "_TIME";
	}

	/// <summary>
	/// This returns true only when the current server time is strictly later than _time.
	/// </summary>
	public bool IsAfterSaveDay(DateTime _time)
	{
		return DateTime.Compare(this.GetCurServerTime(), _time) > 0;
	}

	private DateTime GetCurServerTime()
	{
		return DateTime.Parse(StartMain.serverTime);
	}

	private DateTime GetDateByString(string _date)
	{
		CultureInfo invariantCulture = CultureInfo.InvariantCulture;
		Debug.Log(DateTime.ParseExact(_date, "yyyy/MM/dd", invariantCulture, DateTimeStyles.AdjustToUniversal));
		return DateTime.ParseExact(_date, "yyyy/MM/dd", invariantCulture, DateTimeStyles.AdjustToUniversal);
	}

	[SerializeField]
	private bool isOneDayPop;

	public string m_PrefKey;
}
