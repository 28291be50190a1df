/// <summary>
/// How a dialog was closed: its main button (Acknowledged), its confirm button (Confirmed), or
/// dismissed (Cancelled).
/// </summary>
public enum ConfirmationResult
{
    Acknowledged,
    Confirmed,
    Cancelled
}

/// <summary>
/// A confirmation that may offer "don't warn me again": the caller reads StopWarning after it closes.
/// </summary>
public interface IStopWarningOption
{
    bool ShowStopWarningOption { get; }
    bool StopWarning { get; set; }
}
