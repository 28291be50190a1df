/*
 * Records one event tied to a location and a device: an EventTypes kind plus a free-form string
 * payload, serialized by Json.NET under snake_case keys. With OptOut member serialization every
 * public property is written unless marked JsonIgnore, and the plain accessors do no validation.
 */
using Newtonsoft.Json;
using System;

[JsonObject(MemberSerialization.OptOut)]
public class DeviceEvent : Entity, IEntity
{
    /// <summary>
    /// Json.NET writes an enum as its integer value by default, so inserting or reordering members
    /// changes the meaning of numbers already stored or sent.
    /// </summary>
    public enum EventTypes
    {
        ApplicationOpened,
        ApplicationClosed,
        InstallationCreated,
        InstallationOpened,
        InstallationDeleted,
        DeviceDiscovery,
        DeviceProvisioning,
        DevicePublish,
        FirmwareUpgrade,
        SoftwareUpgrade,
        Exception,
        SyncSuccess,
        SyncError,
        TokenRefresh,
        Delete,
        RemovedFromGroup,
        RemovedFromEntry,
        InstallationImported,
        DeviceDeprovisioned,
        TimeStamp,
        FirmwareUpgradeInfo,
        FirmwareUpgradeError,
        Diagnostics,
        PublishFailure,
        ErrorCondition,
        Sync,
        AccountCreated,
        UserLogIn,
        UserLogOut,
        LocationShared,
        DeviceReplacement,
        ClosedWithPendingChanges,
        AdvancedFeature,
        NaturalShowBuilder,
        HubCommunicationFailure,
        ChangeChannel,
        HubInfo,
        HubWarning,
        HubError,
        LampPatch
    }

    private Guid locationId;
    private Guid deviceId;
    private EventTypes eventType;
    private string eventData;

    [JsonProperty("location_id")]
    public virtual Guid LocationId
    {
        get { return locationId; }
        set { locationId = value; }
    }

    [JsonProperty("device_id")]
    public virtual Guid DeviceId
    {
        get { return deviceId; }
        set { deviceId = value; }
    }

    [JsonProperty("event_type", NullValueHandling = NullValueHandling.Ignore)]
    public EventTypes EventType
    {
        get { return eventType; }
        set { eventType = value; }
    }

    /// <summary>
    /// Left out of the JSON when null.
    /// </summary>
    [JsonProperty("event_data", NullValueHandling = NullValueHandling.Ignore)]
    public string EventData
    {
        get { return eventData; }
        set { eventData = value; }
    }
}
