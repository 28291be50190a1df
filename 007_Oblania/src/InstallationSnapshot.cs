using Oblania.Data.Entities;

/// <summary>
/// The detail screen's view of the hub timestamp check (008's <see cref="SyncResult"/>): the same five outcomes in
/// the same order (SyncConfirmationStatus), the timestamp device, and the two timestamps the check compared
/// (the location's last connection as expected, the device's stored one as received: SyncResult's Message and
/// Description, its TargetDevice the device).
/// </summary>
public class InstallationSnapshot
{
    public SyncConfirmationStatus Status { get; set; }

    public Device Device { get; set; }

    public string ExpectedTimestamp { get; set; }

    public string ReceivedTimestamp { get; set; }

    /// <summary>Synced, NotSynced, Unknown, Forced and HubCommunicationFailed in <see cref="SyncResult"/>.</summary>
    public enum SyncConfirmationStatus
    {
        Confirmed = 0,
        OutOfSync = 1,
        Failed = 2,
        Accepted = 3,
        DeviceUnavailable = 4,
    }
}
