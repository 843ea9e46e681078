/*
 * Analytics stand-in for GoogleAnalyticsV4: LogEvent does nothing; no event is kept or sent.
 */
public class GoogleAnalyticsV4
{
	static GoogleAnalyticsV4 _instance;

	public static GoogleAnalyticsV4 getInstance()
	{
		if (_instance == null) _instance = new GoogleAnalyticsV4();
		return _instance;
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
	}
}
