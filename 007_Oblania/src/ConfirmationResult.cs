/// <summary>
/// How a dialog was closed: its first button (Acknowledged) or its second (Confirmed). Cancelled, the
/// first button's answer of the OperationError, DestructiveConfirmation and GeneralError dialogs, is the
/// same value as Acknowledged.
/// </summary>
public enum ConfirmationResult
{
    Acknowledged,
    Confirmed,
    Cancelled = Acknowledged
}

/// <summary>
/// A confirmation that may offer "don't warn me again": the caller reads StopWarning after it closes.
/// </summary>
public interface IStopWarningOption
{
    bool ShowStopWarningOption { get; }
    bool StopWarning { get; set; }
}
