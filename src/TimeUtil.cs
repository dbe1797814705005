/// <summary>
/// Formats seconds as m:ss, or as h:mm:ss from one hour up; e.g. 3725 gives 1:02:05.
/// </summary>
public static class TimeUtil {

	public static string FormatBuilder(int seconds) {
		int hours = seconds / 3600;
		int minutes = seconds / 60 % 60;
		return (hours > 0) ? string.Format("{0}:{1:00}:{2:00}", hours, minutes, seconds % 60) : string.Format("{0}:{1:00}", minutes, seconds % 60);
	}
}
