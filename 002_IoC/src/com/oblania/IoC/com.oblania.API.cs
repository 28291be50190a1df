/*
 * Defines the exceptions the API layer raises for group management, device provisioning, device
 * status codes and firmware upgrades, plus the classes that carry hub management responses as
 * JSON. Each coded exception keeps an enum value and, when built from a code, uses that code's
 * name as its message, so callers should branch on ErrorCode rather than on message text.
 * ProvisioningException can also carry per-device codes or a list of ProvisioningError reports;
 * either way its top-level code becomes SeeDeviceList. The response classes only hold properties,
 * which Newtonsoft.Json maps by explicit names on DeviceInfo and by property names elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using com.oblania.IoC;

#region GroupManagementExceptions

/// <summary>
/// Signals a failed group operation; the reason is read from ErrorCode, and the message is just
/// that code's name, for example "NotEmpty".
/// </summary>
public class GroupException : Exception
{
    /// <summary>
    /// Enum names double as exception messages through ToString, so renaming a member changes the
    /// text callers see.
    /// </summary>
    public enum GroupErrorCode
    {
        NameAlreadyInUse,
        DoesNotExist,
        NotEmpty,
        NotAControlTarget,
        AlreadyAMember,
        InvalidGroupRelationship,
        AlreadyDeleted,
        UnknownError
    }


    #region ctor
    private GroupException.GroupErrorCode errorCode;

    /// <summary>
    /// Takes no message of its own: the base message is always the code's name.
    /// </summary>
    public GroupException(GroupException.GroupErrorCode errorCode) : base(errorCode.ToString())
    {
        ErrorCode = errorCode;
    }
    #endregion

    public GroupException.GroupErrorCode ErrorCode
    {
        get { return errorCode; }
        private set { errorCode = value; }
    }
}

#endregion GroupManagementExceptions

#region DeviceProvisioningExceptions

/// <summary>
/// Exceptions that occur during the device provisioning process
/// </summary>
public class ProvisioningException : Exception
{
    /// <summary>
    /// SeeDeviceList is not a failure in itself; it means the real reasons are in Devices or
    /// Errors.
    /// </summary>
    public enum ProvisioningErrorCode
    {
        SeeDeviceList,
        OblaniaNetworkFail,
        AlreadyProvisioned,
        AlreadyDeprovisioned,
        NotInProvisioningMode,
        NotOnDeviceNetwork,
        NoPANExists,
        PANAlreadyExists,
        AlreadyInProvisioningMode,
        AlreadyInNormalMode,
        UnknownError
    }


    #region ctor
    private ProvisioningException.ProvisioningErrorCode errorCode;
    /// <summary>
    /// One entry per device that failed, pairing the device with its own code; empty unless the
    /// device-list constructor was used.
    /// </summary>
    private IEnumerable<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>> devices;

    /// <summary>
    /// A single top-level failure: Devices starts as an empty list, so callers can enumerate it
    /// without a null check.
    /// </summary>
    public ProvisioningException(ProvisioningException.ProvisioningErrorCode errorCode) : base(errorCode.ToString())
    {
        this.ErrorCode = errorCode;
        this.Devices = new List<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>>();
    }

    /// <summary>
    /// The list is stored as given, not copied, so later changes to it show through Devices.
    /// </summary>
    public ProvisioningException(List<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>> devices) : base(ProvisioningException.ProvisioningErrorCode.SeeDeviceList.ToString())
    {
        this.ErrorCode = ProvisioningException.ProvisioningErrorCode.SeeDeviceList;
        this.Devices = devices;
    }

    /// <summary>
    /// With no arguments the code is UnknownError, and the message is that code's name.
    /// </summary>
    public ProvisioningException() : this(ProvisioningException.ProvisioningErrorCode.UnknownError)
    {
    }

    /// <summary>
    /// Keeps the caller's free text as the message but still sets UnknownError, so code-based
    /// handling treats it as unclassified.
    /// </summary>
    public ProvisioningException(string message) : base(message)
    {
        this.ErrorCode = ProvisioningException.ProvisioningErrorCode.UnknownError;
        this.Devices = new List<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>>();
    }

    /// <summary>
    /// A failure the provisioning screens report: the report is the one entry of Errors.
    /// </summary>
    public ProvisioningException(ProvisioningError error) : this(new[] { error })
    {
    }

    /// <summary>
    /// Several reported failures; as with the device list, the top-level code is SeeDeviceList.
    /// </summary>
    public ProvisioningException(IEnumerable<ProvisioningError> errors) : base(ProvisioningException.ProvisioningErrorCode.SeeDeviceList.ToString())
    {
        // As with the device-list constructor, the top-level code only points the caller to the
        // detailed entries.
        this.ErrorCode = ProvisioningException.ProvisioningErrorCode.SeeDeviceList;
        this.Devices = new List<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>>();
        // ToList copies the sequence, so later changes to the caller's collection are not seen; a
        // null sequence throws ArgumentNullException here.
        this.errors = errors.ToList();
    }
    #endregion ctor

    /// <summary>
    /// The initializer gives every code-based constructor an empty list, which is why Errors is
    /// never null for them.
    /// </summary>
    private List<ProvisioningError> errors = new List<ProvisioningError>();

    /// <summary>
    /// The reported failures, in the order given; empty for an exception built from a code.
    /// </summary>
    public IEnumerable<ProvisioningError> Errors
    {
        get { return errors; }
    }

    /// <summary>
    /// This property and the next five return the very same list as Errors; none filters or
    /// reorders it.
    /// </summary>
    public IEnumerable<ProvisioningError> AllErrorsInException
    {
        get { return errors; }
    }

    public IEnumerable<ProvisioningError> FailInfo
    {
        get { return errors; }
    }

    public IEnumerable<ProvisioningError> UnProcessedParameters
    {
        get { return errors; }
    }

    public IEnumerable<ProvisioningError> CommunicationErrors
    {
        get { return errors; }
    }

    public IEnumerable<ProvisioningError> failureReasonsList
    {
        get { return errors; }
    }

    /// <summary>
    /// Stays SeeDeviceList whenever Devices or Errors holds the detailed entries.
    /// </summary>
    public ProvisioningException.ProvisioningErrorCode ErrorCode
    {
        get { return errorCode; }
        private set { errorCode = value; }
    }

    /// <summary>
    /// Null only if a null list was passed to the device-list constructor; every other constructor
    /// sets an empty list.
    /// </summary>
    public IEnumerable<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>> Devices
    {
        get { return devices; }
        private set { devices = value; }
    }
}

#endregion DevicProvisioningExceptions

/// <summary>
/// This and the next two classes only carry a message string and add no code or data of their own.
/// </summary>
public class MessageOnlyException : Exception
{
    #region ctor
    public MessageOnlyException(string message) : base(message) { }
    #endregion
}

public class TextOnlyException : Exception
{
    #region ctor
    public TextOnlyException(string message) : base(message) { }
    #endregion
}

public class DescriptionOnlyException : Exception
{
    #region ctor
    public DescriptionOnlyException(string message) : base(message) { }
    #endregion
}

/// <summary>
/// Exception thrown when a device returns a non-zero N4 Status Code
/// </summary>
public class N4StatusException : Exception
{
    /// <summary>
    /// May hold a value that no named N4StatusCode member has, because the int constructor casts
    /// without checking.
    /// </summary>
    N4Definitions.N4StatusCode statusCode;

    /// <summary>
    /// The underlying integral value of the N4 status code
    /// </summary>
    public int StatusCodeValue
    {
        // Gives back the raw number even when the code has no enum name, for example 0x1F stays
        // 31.
        get { return (int)statusCode; }
    }

    /// <summary>
    /// The hex-representable value of the N4 status code
    /// </summary>
    public N4Definitions.N4StatusCode StatusCode
    {
        get { return statusCode; }
    }

    /// <summary>
    /// Left at its default of 0, which matches no HttpStatusCode member, unless an HTTP-aware
    /// constructor or the public setter assigns it.
    /// </summary>
    System.Net.HttpStatusCode httpStatus;

    /// <summary>
    /// The HTTP status code returned by the device, if any
    /// </summary>
    public System.Net.HttpStatusCode HttpStatus
    {
        get { return httpStatus; }
        set { httpStatus = value; }
    }

    #region ctor
    /// <summary>
    /// The message is a looked-up prefix followed by the decimal number, for example prefix + "31".
    /// </summary>
    public N4StatusException(int statusCodeValue) : base(StringLookup.GetString(38828) + statusCodeValue)
    {
        // The cast accepts any int, so an unknown code still builds an exception rather than
        // failing.
        statusCode = (N4Definitions.N4StatusCode)statusCodeValue;
    }

    /// <summary>
    /// Same looked-up prefix, but the enum is appended by name, or as its number when the value is
    /// undefined.
    /// </summary>
    public N4StatusException(N4Definitions.N4StatusCode code) : base(StringLookup.GetString(38828) + code)
    {
        statusCode = code;
    }

    /// <summary>
    /// The looked-up format string receives the N4 code as argument 0 and the HTTP status as
    /// argument 1.
    /// </summary>
    public N4StatusException(N4Definitions.N4StatusCode code, System.Net.HttpStatusCode httpCode) : base(string.Format(StringLookup.GetString(38883), code, httpCode))
    {
        statusCode = code;
        this.HttpStatus = httpCode;
    }
    /// <summary>
    /// Details are passed as format argument 2 and appear only in the message; no property keeps
    /// them.
    /// </summary>
    public N4StatusException(N4Definitions.N4StatusCode code, System.Net.HttpStatusCode httpCode, String details) : base(String.Format(StringLookup.GetString(38736), code, httpCode, details))
    {
        statusCode = code;
        this.HttpStatus = httpCode;
    }
    #endregion

}

public class WrappedErrorException : Exception
{
    /// <summary>
    /// The inner exception's Message is read to build the text, so innerException must not be null;
    /// it is also kept as InnerException.
    /// </summary>
    public WrappedErrorException(string context, Exception innerException) : base(String.Format(StringLookup.GetString(38577), context, innerException.Message), innerException)
    {
    }
}

/// <summary>
/// Raised for upgrade calls made in the wrong state, such as starting an upgrade twice or stopping
/// one that is not running.
/// </summary>
public class FirmwareUpgradeException : Exception
{
    public enum FirmwareUpgradeErrorCode
    {
        AlreadyStarted,
        NotRunning,
        UnknownError
    }

    FirmwareUpgradeErrorCode errorCode;

    public FirmwareUpgradeException(FirmwareUpgradeErrorCode errorCode) : base(errorCode.ToString())
    {
        ErrorCode = errorCode;
    }

    public FirmwareUpgradeErrorCode ErrorCode
    {
        get
        {
            return errorCode;
        }

        private set
        {
            errorCode = value;
        }
    }
}

// The hub's management responses live in com.oblania.IoC: their names (DeviceInfo, Scene...) are
// also the app's own global entities.
namespace com.oblania.IoC
{
#region ManagementResponses

/// <summary>
/// Maps the hub's snake_case device fields onto properties; fields absent from the JSON leave their
/// defaults.
/// </summary>
public class DeviceInfo
{
    [JsonProperty("serial_number")]
    public string SerialNumber { get; set; }
    /// <summary>
    /// Nullable, so a missing interface type reads as null rather than as 0.
    /// </summary>
    [JsonProperty("interface_type")]
    public int? InterfaceType { get; set; }
    [JsonProperty("internal_ip")]
    public string InternalIp { get; set; }
    [JsonProperty("pan_id")]
    public string PanId { get; set; }
    /// <summary>
    /// Not nullable: a missing timestamp deserializes as DateTime.MinValue instead of null.
    /// </summary>
    [JsonProperty("updated_at")]
    public DateTime UpdatedAt { get; set; }
    [JsonProperty("installation_id")]
    public String InstallationId { get; set; }
    /// <summary>
    /// Json.NET reads an enum from either its number or its member name, so both forms load here.
    /// </summary>
    [JsonProperty("device_family_type")]
    public DeviceModels.DeviceFamilyType FamilyType { get; set; }
    [JsonProperty("cpu_version")]
    public string CpuVersion { get; set; }
    [JsonProperty("radio_version")]
    public string RadioVersion { get; set; }
}

/// <summary>
/// One access rule for a device: read and write flags plus rule id, level, scope, weight and
/// whether it is inherited.
/// </summary>
[JsonObject]
public class DeviceState : IAccessRule
{
    #region ctor
    #endregion

    public bool CanRead
    {
        get
        {
            return canRead;
        }

        set
        {
            canRead = value;
        }
    }

    public Guid RuleId
    {
        get
        {
            return ruleId;
        }

        set
        {
            ruleId = value;
        }
    }

    public bool CanWrite
    {
        get
        {
            return canWrite;
        }

        set
        {
            canWrite = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    public string Scope
    {
        get
        {
            return scope;
        }

        set
        {
            scope = value;
        }
    }

    public int Weight
    {
        get
        {
            return weight;
        }

        set
        {
            weight = value;
        }
    }

    public bool IsInherited
    {
        get
        {
            return isInherited;
        }

        set
        {
            isInherited = value;
        }
    }

    private bool canRead;
    private Guid ruleId;
    private bool canWrite;
    private int level;
    private string scope;
    private int weight;
    private bool isInherited;
}

/// <summary>
/// A device record for sync, carrying its identity, ownership, slot, label and the access rules
/// that apply to it.
/// </summary>
[JsonObject]
public class DeviceGroup : IDeviceRecord
{
    #region ctor
    /// <summary>
    /// Takes rules as DeviceState but stores them as IAccessRule through covariance; the sequence
    /// is kept as given, not copied.
    /// </summary>
    public DeviceGroup(IEnumerable<DeviceState> accessRules)
    {
        this.AccessRules = accessRules;
    }
    #endregion

    public Guid DeviceId
    {
        get
        {
            return deviceId;
        }

        set
        {
            deviceId = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return isActive;
        }

        set
        {
            isActive = value;
        }
    }

    public int Generation
    {
        get
        {
            return generation;
        }

        set
        {
            generation = value;
        }
    }

    public string Model
    {
        get
        {
            return model;
        }

        set
        {
            model = value;
        }
    }

    public Guid OwnerId
    {
        get
        {
            return ownerId;
        }

        set
        {
            ownerId = value;
        }
    }

    public int Slot
    {
        get
        {
            return slot;
        }

        set
        {
            slot = value;
        }
    }

    public string Label
    {
        get
        {
            return label;
        }

        set
        {
            label = value;
        }
    }

    public string SerialNumber
    {
        get
        {
            return serialNumber;
        }

        set
        {
            serialNumber = value;
        }
    }

    /// <summary>
    /// Setting this directly may supply any IAccessRule implementation, not only DeviceState.
    /// </summary>
    public IEnumerable<IAccessRule> AccessRules
    {
        get
        {
            return accessRules;
        }

        set
        {
            accessRules = value;
        }
    }

    private Guid deviceId;
    private bool isActive;
    private int generation;
    private string model;
    private Guid ownerId;
    private int slot;
    private string label;
    private string serialNumber;
    private IEnumerable<IAccessRule> accessRules;
}

/// <summary>
/// A titled, ordered, switchable set that names its members by Guid in MemberIds.
/// </summary>
[JsonObject]
public class Assignment
{
    #region ctor
    #endregion

    public Guid Identifier
    {
        get
        {
            return identifier;
        }

        set
        {
            identifier = value;
        }
    }

    public int Index
    {
        get
        {
            return index;
        }

        set
        {
            index = value;
        }
    }

    public bool Enabled
    {
        get
        {
            return enabled;
        }

        set
        {
            enabled = value;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }

    /// <summary>
    /// Null unless set; an empty array and a missing one are different states to callers.
    /// </summary>
    public Guid[] MemberIds
    {
        get
        {
            return memberIds;
        }

        set
        {
            memberIds = value;
        }
    }

    private Guid identifier;
    private int index;
    private bool enabled;
    private string title;
    private Guid[] memberIds;

}

/// <summary>
/// Holds one snapshot of sensor values with their range, offset, unit and status flags; no member
/// checks that MinValue is at most MaxValue.
/// </summary>
[JsonObject]
public class SensorReadings
{
    #region ctor
    #endregion

    public int[] Samples
    {
        get
        {
            return samples;
        }

        set
        {
            samples = value;
        }
    }

    public double Temperature
    {
        get
        {
            return temperature;
        }

        set
        {
            temperature = value;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }

        set
        {
            count = value;
        }
    }

    public string Mode
    {
        get
        {
            return mode;
        }

        set
        {
            mode = value;
        }
    }

    public bool IsLocked
    {
        get
        {
            return isLocked;
        }

        set
        {
            isLocked = value;
        }
    }

    public bool IsReady
    {
        get
        {
            return isReady;
        }

        set
        {
            isReady = value;
        }
    }

    public double Humidity
    {
        get
        {
            return humidity;
        }

        set
        {
            humidity = value;
        }
    }

    public double Pressure
    {
        get
        {
            return pressure;
        }

        set
        {
            pressure = value;
        }
    }

    public bool IsCalibrated
    {
        get
        {
            return isCalibrated;
        }

        set
        {
            isCalibrated = value;
        }
    }

    public bool IsInverted
    {
        get
        {
            return isInverted;
        }

        set
        {
            isInverted = value;
        }
    }

    public int Status
    {
        get
        {
            return status;
        }

        set
        {
            status = value;
        }
    }

    public string Unit
    {
        get
        {
            return unit;
        }

        set
        {
            unit = value;
        }
    }

    public double MinValue
    {
        get
        {
            return minValue;
        }

        set
        {
            minValue = value;
        }
    }

    public double MaxValue
    {
        get
        {
            return maxValue;
        }

        set
        {
            maxValue = value;
        }
    }

    public double Offset
    {
        get
        {
            return offset;
        }

        set
        {
            offset = value;
        }
    }

    private int[] samples;
    private double temperature;
    private int count;
    private string mode;
    private bool isLocked;
    private bool isReady;
    private double humidity;
    private double pressure;
    private bool isCalibrated;
    private bool isInverted;
    private int status;
    private string unit;
    private double minValue;
    private double maxValue;
    private double offset;

}

/// <summary>
/// A scene linked to others by Guid, up to parents and down to children, with its own sensor
/// snapshot in Readings.
/// </summary>
[JsonObject]
public class Scene
{
    #region ctor
    #endregion

    public Guid Identifier
    {
        get
        {
            return identifier;
        }

        set
        {
            identifier = value;
        }
    }

    public int Version
    {
        get
        {
            return version;
        }

        set
        {
            version = value;
        }
    }

    /// <summary>
    /// Only the ids are stored; resolving them to Scene objects is up to the caller.
    /// </summary>
    public Guid[] ChildIds
    {
        get
        {
            return childIds;
        }

        set
        {
            childIds = value;
        }
    }

    public Guid[] ParentIds
    {
        get
        {
            return parentIds;
        }

        set
        {
            parentIds = value;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }

    public SensorReadings Readings
    {
        get
        {
            return readings;
        }

        set
        {
            readings = value;
        }
    }

    private Guid identifier;
    private int version;
    private Guid[] childIds;
    private Guid[] parentIds;
    private string title;
    private SensorReadings readings;
}

/// <summary>
/// Bundles device records, scenes and assignments into one sync message.
/// </summary>
[JsonObject]
public class SyncPayload
{
    #region ctor
    /// <summary>
    /// Only Records is set here; Scenes and Assignments stay null until assigned.
    /// </summary>
    public SyncPayload(IEnumerable<DeviceGroup> records)
    {
        this.Records = records;
    }
    #endregion

    /// <summary>
    /// Records passed in as DeviceGroup are held as IDeviceRecord through covariance; the setter
    /// accepts any IDeviceRecord sequence.
    /// </summary>
    public IEnumerable<IDeviceRecord> Records
    {
        get
        {
            return records;
        }

        set
        {
            records = value;
        }
    }

    public IEnumerable<Scene> Scenes
    {
        get
        {
            return scenes;
        }

        set
        {
            scenes = value;
        }
    }

    public IEnumerable<Assignment> Assignments
    {
        get
        {
            return assignments;
        }

        set
        {
            assignments = value;
        }
    }

    private IEnumerable<IDeviceRecord> records;
    private IEnumerable<Scene> scenes;
    private IEnumerable<Assignment> assignments;
}

#endregion
}
