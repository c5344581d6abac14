/*
 * Formats durations as zero-padded hh:mm:ss strings and reads the system clock.
 */
using UnityEngine;

public class DateHelper {
	
	public DateHelper ()
	{
	}
	
	public static string changeMillonSecToTime (int t)
	{
		
		// Example: 3723500 ms gives h=1, m=2, s=3, so the result is "01:02:03"; 100 hours or more
		// print every digit.
		int h = t / 3600000;
		int m = (t - h * 3600000) / 60000;
		int s = (t - h * 3600000 - m * 60000) / 1000;
		string _str = string.Empty;
		if (h < 10) {
			_str += "0";
		}
		_str += h.ToString () + ":";
		if (m < 10) {
			_str += "0";
		}
		_str += m.ToString () + ":";
		if (s < 10) {
			_str += "0";
		}
		_str += s.ToString ();
		return _str;
	}
	
	public static string changeSecToTime (int t)
	{		
		// Example: 3725 s gives h=1, m=2, s=5, so the result is "01:02:05".
		int h = t / 3600;
		int m = (t - h * 3600) / 60;
		int s = (t - h * 3600 - m * 60);
		
		string _str = string.Empty;
		if (h < 10) {
			_str += "0";
		}
		_str += h.ToString () + ":";
		if (m < 10) {
			_str += "0";
		}
		_str += m.ToString () + ":";
		if (s < 10) {
			_str += "0";
		}
		_str += s.ToString ();
		return _str;
	}	
	
	public static int getMillionSec ()
	{
		// This is only the millisecond part of the current time, 0 to 999, not a running count.
		return System.DateTime.Now.Millisecond;
	}	
		
	/**
	 * 获取与1970年的秒数差
	 */
	public static int getUnixTime ()
	{
		System.TimeSpan ts = (System.DateTime.UtcNow - new System.DateTime (1970, 1, 1));
		// The cast drops fractional seconds.
		int unixTime = (int)ts.TotalSeconds;
		return unixTime;
	}
}
