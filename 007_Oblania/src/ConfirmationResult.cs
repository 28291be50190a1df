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
