using Oblania.Data;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Numeric values follow declaration order, so append new members and never reorder them.
    /// </summary>
    public enum AstronomicalSettingType
    {
        Sunrise, Sunset
    }

    public enum TimeTriggerType
    {
        Manual,
        Astronomical,
        Loops
    }

    public enum Compression
    {
        Uncompressed,
        Compressed        
    }

    public enum BroadcastAckSetting
    {
        NotSupported,
        Enabled,
        Disabled
    }

    /// <summary>
    /// Persisted values depend on this order, so add new members only at the end.
    /// </summary>
    public enum InstallationTypes
    {
        N1Installation,
        SatelliteCloudInstallation,
        Commercial = SatelliteCloudInstallation,
        // 007's channel list: the installation without a hub network (channel 15 first), the other kind of the two.
        Edge = N1Installation,
        // 008's DeviceMessageBuilder: an installation of hubs, whose every hub runs a show's hub trigger.
        Main = SatelliteCloudInstallation
    }

    public enum InstallationPermissionLevel
    {
        FullAccess,
        TemplateOnly
    }

    /// <summary>
    /// The numeric order matters to anything stored as an integer. Add new states only at the end.
    /// </summary>
    public enum LocationSyncStatus
    {
        SyncUpNeeded,       // Waiting to upload changes to server.
        SyncDownRequired,   // The network might have been changed, requires a sync before further changing this database.
        Synced,             // All good.
        SyncDisabled,       // Sync engine is disabled and will not process this database.
        // States of the legacy (1.3) database, which Migrate maps onto the ones above.
        Working,
        SyncError,
        SyncUpRequired,
        Deleted
    }
}
