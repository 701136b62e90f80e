/*
 * Every 5 seconds, starting after 0.1 s, compares today's date with the stored last date. On a
 * later calendar day it broadcasts one login day to the ball-skin check and saves today.
 * DateTimeData is a read-only year, month and day holder for that date.
 */
using UnityEngine;
using System;

public class LoginDays : MonoBehaviour {

	void Awake()
	{
		InvokeRepeating("CheckIsNextDay", 0.1f, 5);
	}
	void CheckIsNextDay()
	{
		DateTime nowTime = DateTime.Now;
		DateTimeData saveTime = PlayerPrefsManger.GetLastDateTime();
		// Later year, or later month in the same year, or later day in the same month; a stored
		// date that is equal or later changes nothing.
		if (nowTime.Year > saveTime.GetYear || (nowTime.Year == saveTime.GetYear && nowTime.Month > saveTime.GetMonth) ||
		    (nowTime.Year == saveTime.GetYear && nowTime.Month == saveTime.GetMonth && nowTime.Day > saveTime.GetDay))
		   {
			//登录天数+1
			Messenger.Broadcast<BallSkin.Enum_Condition,int>("Messenger_CheckBallSkin",BallSkin.Enum_Condition.LoginDay,1);
			PlayerPrefsManger.SetLastDateTime(new DateTimeData(nowTime.Year,nowTime.Month,nowTime.Day));
		}
	}
}

public class DateTimeData
{
	int year;
	int month;
	int day;
	public DateTimeData(int _year, int _month, int _day)
	{
		year = _year;
		month = _month;
		day = _day;
	}
	public int GetYear
	{
		get{return year;}
	}
	public int GetMonth
	{
		get{return month;}
	}
	public int GetDay
	{
		get{return day;}
	}
}
