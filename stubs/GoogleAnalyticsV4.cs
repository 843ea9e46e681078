/*
 * Analytics stand-in for GoogleAnalyticsV4: keeps the logged events in memory and sends nothing.
 */
using System.Collections.Generic;

public class GoogleAnalyticsV4
{
	static GoogleAnalyticsV4 _instance;
	public List<string> _listEvent = new List<string>();

	public static GoogleAnalyticsV4 getInstance()
	{
		if (_instance == null) _instance = new GoogleAnalyticsV4();
		return _instance;
	}

	public static GoogleAnalyticsV4 GetInstance() { return getInstance(); }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		_listEvent.Add(eventCategory + "/" + eventAction);
	}
}
