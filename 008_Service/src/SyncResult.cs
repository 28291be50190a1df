/*
 * Carries the outcome of syncing one device: a status, message and description texts that start
 * empty rather than null, and the device concerned.
 */
using Oblania.Data.Entities;

/// <summary>
///     Outcome of synchronizing a device.
/// </summary>
public class SyncResult
{
    public SyncConfirmationStatus Status { get; set; }

    public string Message { get; set; }

    public string Description { get; set; }

    public Device TargetDevice { get; set; }

    public SyncResult()
    {
        Message = "";
        Description = "";
    }

    public enum SyncConfirmationStatus
    {
        Synced = 0,
        NotSynced = 1,
        Unknown = 2,
        Forced = 3,
        HubCommunicationFailed = 4,
    }
}
