using System;
using System.Globalization;
using UnityEngine;

// Token: 0x020003CD RID: 973
public class ConditionPopup : MonoBehaviour
{
	// Token: 0x06001151 RID: 4433 RVA: 0x000510A9 File Offset: 0x0004F2A9
	public ConditionPopup()
	{
	}

	// Token: 0x06001152 RID: 4434 RVA: 0x000510CC File Offset: 0x0004F2CC
	public void OnNotShowToday(bool _value)
	{
		// When the popup may not show today, the checkbox changes nothing.
		if (!this.CheckOneDay())
		{
			return;
		}
		if (_value)
		{
			PlayerPrefs.SetInt(this.m_PrefKey, 1);
			// The date is saved from server time so the hide expires at the next server day, not
			// device day.
			PlayerPrefs.SetString(this.GetDateKey(), this.GetCurServerTime().ToString());
		}
		else
		{
			PlayerPrefs.SetInt(this.m_PrefKey, 0);
		}
	}

	// Token: 0x06001153 RID: 4435 RVA: 0x00051124 File Offset: 0x0004F324
	public bool CheckOneDay()
	{
		if (!this.isOneDayPop)
		{
			return false;
		}
		// Empty is the default sentinel for a date never saved, so the popup shows.
		string @string = PlayerPrefs.GetString(this.GetDateKey(), "Empty");
		if (string.Equals(@string, "Empty"))
		{
			return true;
		}
		DateTime dateTime = Convert.ToDateTime(@string);
		DateTime curServerTime = this.GetCurServerTime();
		// Only the calendar date is compared, so a hide set late one day ends at midnight.
		if (dateTime.Year != curServerTime.Year || dateTime.Month != curServerTime.Month || dateTime.Day != curServerTime.Day)
		{
			return true;
		}
		// Same day: show only if the hide flag is not set.
		return PlayerPrefs.GetInt(this.m_PrefKey, 0) <= 0;
	}

	// Token: 0x06001154 RID: 4436 RVA: 0x000511BA File Offset: 0x0004F3BA
	private string GetDateKey()
	{
		return this.m_PrefKey + "_TIME";
	}

	// Token: 0x06001155 RID: 4437 RVA: 0x000511CC File Offset: 0x0004F3CC
	public bool IsAfterSaveDay(DateTime _time)
	{
		return DateTime.Compare(this.GetCurServerTime(), _time) > 0;
	}

	// Token: 0x06001156 RID: 4438 RVA: 0x000511E0 File Offset: 0x0004F3E0
	private DateTime GetCurServerTime()
	{
		return DateTime.Parse(StartMain.serverTime);
	}

	// Token: 0x06001157 RID: 4439 RVA: 0x000511EC File Offset: 0x0004F3EC
	private DateTime GetDateByString(string _date)
	{
		CultureInfo invariantCulture = CultureInfo.InvariantCulture;
		Debug.Log(DateTime.ParseExact(_date, "yyyy/MM/dd", invariantCulture, DateTimeStyles.AdjustToUniversal));
		return DateTime.ParseExact(_date, "yyyy/MM/dd", invariantCulture, DateTimeStyles.AdjustToUniversal);
	}

	// Token: 0x04000BC5 RID: 3013
	[SerializeField]
	private bool isOneDayPop;

	// Token: 0x04000BC6 RID: 3014
	public string m_PrefKey;
}
