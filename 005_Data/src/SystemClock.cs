using System;

/// <summary>
/// Shared static offset, so a change made through SetCurrentTime shifts Now for every caller in the
/// process.
/// </summary>
public static class SystemClock {
	private static TimeSpan _timeSpanOffset = TimeSpan.Zero;

	public static void SetCurrentTime(DateTime extendedTime) {
		 // Stores only the difference from the real clock, so Now keeps advancing after the shift.
		 _timeSpanOffset = extendedTime - DateTime.UtcNow;
	}
	
	/// <summary>
	/// Gets the current UTC time shifted by the configured offset
	/// </summary>
	/// <value>The shifted current time.</value>
	public static DateTime Now {  get { return DateTime.UtcNow.Add(_timeSpanOffset); }}
}
