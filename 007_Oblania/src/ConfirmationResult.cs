/// <summary>
/// How a dialog was closed: its first button (Acknowledged) or its second (Confirmed). The dialogs
/// name their first button's answer Cancelled (OperationError, DestructiveConfirmation, GeneralError)
/// while their callers read it as Acknowledged: one answer under two names.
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
