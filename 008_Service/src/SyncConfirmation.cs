/*
 * Holds the outcome of a sync check: a status, a text label and detail, and the hub device it
 * refers to.
 */
using Oblania.Data.Entities;

public class SyncConfirmation
{
    public enum SyncConfirmationStatus
    {
        Synced,
        NotSynced,
        Unknown,
        Forced,
        HubCommunicationFailed,
    }

    /// <summary>
    /// Label and Detail start out empty rather than null.
    /// </summary>
    public SyncConfirmation()
    {
        Label = "";
        Detail = "";
    }

    public SyncConfirmationStatus Status { get; set; }

    public string Label { get; set; }
    public string Detail { get; set; }
    public Device Hub { get; set; }
}
