/*
 * Declares entity, device-state and service contracts together with the enums they use, and holds
 * no behavior of its own. INamedAuditable and INamedRecord each inherit IAuditable's Id and
 * timestamps. IApiClient mostly returns Task-wrapped OperationResult values. Every enum here
 * declares no explicit values, so its members are numbered from zero in declaration order.
 * ViewKind members also carry a Label attribute with display text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data;

#region Interfaces for Entities

/// <summary>
/// Id is a Guid and both timestamps are settable, so the interface itself does not stop callers
/// from overwriting creation or update times.
/// </summary>
public interface	IAuditable
{
    DateTime
            CreatedAt
    { get; set; }

    Guid
            Id
    { get; set; }

    DateTime
            UpdatedAt
    { get; set; }
}

public interface	INamedAuditable	: IAuditable
{
    String
            Name
    { get; set; }
}

/// <summary>
/// This declares Name itself instead of inheriting INamedAuditable, so an INamedRecord object
/// cannot be passed where an INamedAuditable is expected unless it implements both.
/// </summary>
public interface	INamedRecord	: IAuditable
{
    String
            Name
    { get; set; }

    /// <summary>
    /// Kind has only a getter, so through this interface a record's schedule kind can be read but
    /// not changed.
    /// </summary>
    ScheduleKind Kind
    { get; }

    Project Parent
    { get; set; }
}

public interface	IItemCollection
{
    IEnumerable<LightingGroup>
            Items
    { get;}
    /// <summary>
    /// IsEmpty is declared separately from Items, and nothing in the interface ties the two
    /// together.
    /// </summary>
    Boolean
            IsEmpty
    { get;  }
}

public interface	IDeviceState
{
    /// <summary>
    /// The three ids have only getters, while Location, Schedule, Status and Parent below are
    /// settable, so the references can be reassigned through this interface but the ids cannot.
    /// </summary>
    Guid
            ProjectId
    { get; }

    Guid
            GroupId
    { get; }

    Guid
            ZoneId
    { get; }

    Room Location
    { get; set; }

    Network2 Schedule
    { get; set; }

    LevelRecord	Status
    { get; set; }

    Project Parent
    { get; set; }

    bool IsActive
    { get;  }
}

public interface	IOptionalReference
{
    /// <summary>
    /// The nullable Guid lets an implementation report that no parent exists instead of returning
    /// Guid.Empty.
    /// </summary>
    Nullable<Guid>
            ParentId
    { get; }
}

public interface	IVersionedInfo
{
    Version GetFirmwareVersion();

    Version GetProtocolVersion();

    String
            Label
    { get; set; }

    String
            Description
    { get; set; }
}

/// <summary>
/// IEntity's members come in through inheritance, and Options adds one settable Scene.
/// </summary>
public interface	IDeviceConfig	: IEntity
{
    Scene
            Options
    { get; set; }
}

public interface	ILightingProfile
{
    /// <summary>
    /// Each bound is a separate settable double, and the interface does not enforce MinBrightness
    /// &lt;= MaxBrightness or the same ordering for the temperature pair.
    /// </summary>
    double
            MinBrightness
    { get; set; }

    double
            MaxBrightness
    { get; set; }

    double
            FadeInSeconds
    { get; set; }

    double
            FadeOutSeconds
    { get; set; }

    LightSetting
            BrightnessCurve
    { get; set; }

    double
            MinTemperature
    { get; set; }

    double
            MaxTemperature
    { get; set; }

    double
            TemperatureStep
    { get; set; }

    double
            DimLevel
    { get; set; }

    LightSetting
            TemperatureCurve
    { get; set; }

    DimmingCurve2
            Range
    { get; set; }
}

public interface	ISensorReadings
{
    double
            Temperature
    { get; set; }

    double
            Humidity
    { get; set; }

    /// <summary>
    /// Illuminance is a float while every other reading is a double, so mixed arithmetic with it is
    /// widened to double.
    /// </summary>
    float
            Illuminance
    { get; set; }

    double
            Pressure
    { get; set; }

    bool
            IsOccupied
    { get; set; }

    double
            Co2Level
    { get; set; }
}

public interface	IApiClient
{
    Endpoint
            ServerEndpoint
    { get; }

    String
            ApiKey
    { get; }

    String
            UserName
    { get; }

    String
            AccessToken
    { get; }

    /// <summary>
    /// Optional parameter defaults are compiled into each caller, so changing refresh's default
    /// here affects only callers built afterward.
    /// </summary>
    Task<OperationResult<Project>> FetchDevice(Project project, bool refresh = true);
    /// <summary>
    /// Each list method returns a sequence of separate OperationResult values, one per item, unlike
    /// SubmitReadings and FetchReadings, which wrap the whole collection in a single result.
    /// </summary>
    Task<IEnumerable<OperationResult<Oblania.Data.DeviceInfo>>> ListProjects();
    Task<OperationResult<Project>> GetDevice(Guid id);
    Task<OperationResult<ControllerInfo>> UpdateGroup(ControllerInfo controller);
    Task<OperationResult<ControllerInfo>> GetDefaultGroup();
    Task<OperationResult<ControllerInfo>> GetActiveGroup();
    Task<OperationResult<LightGroup>> CreateScene(LightGroup group);
    Task<OperationResult<LightGroup>> UpdateScene(LightGroup group);
    Task<IEnumerable<OperationResult<LightGroup>>> ListScenes();
    Task<IEnumerable<OperationResult<LightGroup>>> ListSceneHistory();
    Task<OperationResult<IEnumerable<FirmwareRelease>>> SubmitReadings(IEnumerable<FirmwareRelease> releases);
    Task<OperationResult<IEnumerable<FirmwareRelease>>> FetchReadings();
    Task<bool> IsReadingValid(FirmwareRelease release);
    Task<OperationResult<FirmwareRelease>> UploadFirmware(FirmwareRelease release, byte[] data);
    /// <summary>
    /// These three recorders return void, so callers cannot await them or see whether recording
    /// succeeded.
    /// </summary>
    void RecordEvent(DeviceEvent.EventTypes eventType, string message = "", Oblania.Data.DeviceInfo info = null, Device device = null);
    void RecordTrackingEvent(ErrorInfo error, Oblania.Data.DeviceInfo info = null, Device device = null);
    void RecordException(Exception exception, Oblania.Data.DeviceInfo info = null, string message = "", Device device = null);
    Task<IEnumerable<OperationResult<DeviceEvent>>> ListTelemetryEvents();
    Task<OperationResult<DeviceEvent>> SaveTelemetryEvent(DeviceEvent deviceEvent);
    Task<OperationResult<string>> GetServerVersion();
    /// <summary>
    /// SendPayload and FetchPayload are synchronous and generic over the payload type, unlike the
    /// Task-returning calls above.
    /// </summary>
    OperationResult<T> SendPayload<T>(string path, T payload, bool force = false);
    OperationResult<T> FetchPayload<T>(string path, bool force = false);
}

public interface	IAuthenticationService
{
    /// <summary>
    /// A successful login yields a Project, and remember and offline are passed as plain flags.
    /// </summary>
    Task<OperationResult<Project>> Login(string userName, bool remember, bool offline);
    Task LogError(Exception exception, string message = "");
    Task Logout();
    Project FindDevice(Guid id);

    IEnumerable<Project>
            Devices
    { get; }
}
#endregion

#region Actual Enums

public	enum	ZoneKind
{
    /// <summary>
    /// Unknown is the first member, so it has value 0 and is what default(ZoneKind) returns. The
    /// same holds for DeviceType.
    /// </summary>
    Unknown,
    Indoor,
    Outdoor,
    Perimeter,
    Corridor,
    Lobby,
    Office,
    Warehouse,
    Parking,
    Stairwell,
    Restroom,
    Kitchen,
    Conference,
    Storage,
    Lab,
    Atrium,
    Entrance,
    Roof,
    Basement,
    Garage,
    Courtyard,
}

public	enum	DeviceType
{
    Unknown,Switch,Dimmer,Relay,Sensor,Remote,Keypad,Photocell,Occupancy,Daylight,
    Gateway,Bridge,Driver,Ballast,Panel,Thermostat,Shade,Blind,Outlet,Plug,
    Beacon,Button,Touchscreen,Fixture,Lamp,Controller,Module,Meter,Counter,Emitter,
    Receiver,Repeater,Router,Tag,Camera,Alarm,Siren,Valve,
}

public	enum	AlertLevel
{
    /// <summary>
    /// The levels rise in severity with their numeric value, so any comparison such as level &gt;=
    /// Warning depends on this order being kept.
    /// </summary>
    None,Info,Notice,Warning,Error,Critical,
}

public	enum	ProductModel
{
    /// <summary>
    /// Model01 has value 0, so each member's number is one less than the digits in its name.
    /// </summary>
    Model01,Model02,Model03,Model04,Model05,Model06,Model07,Model08,Model09,Model10,
    Model11,Model12,Model13,Model14,Model15,Model16,Model17,Model18,Model19,Model20,
    Model21,Model22,Model23,Model24,Model25,Model26,Model27,Model28,Model29,Model30,
    Model31,Model32,Model33,Model34,Model35,Model36,Model37,Model38,Model39,Model40,
    Model41,Model42,Model43,Model44,Model45,Model46,Model47,Model48,Model49,Model50,
    Model51,Model52,Model53,Model54,Model55,Model56,Model57,Model58,Model59,Model60,
    Model61,Model62,Model63,Model64,Model65,Model66,
}

public	enum	ConnectionState2
{
    Disconnected,Connecting,Connected,Faulted,
}

public	enum	WeekDay
{
    /// <summary>
    /// Monday has value 0 here, unlike System.DayOfWeek where Sunday is 0, so casting between the
    /// two shifts days.
    /// </summary>
    Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,
}

public	enum	SensorType
{
    Temperature,Humidity,Light,Motion,Occupancy,Co2,Noise,Pressure,Smoke,Vibration,
}

public enum	TriggerKind
{
    
    Manual,
    
    Timed,
    Motion,
    Daylight,
    
    Scene,
}


public enum	ToggleMode
{
    
    /// <summary>
    /// Off is 0, so an unset ToggleMode reads as Off, and PowerState behaves the same way.
    /// </summary>
    Off,
    
    On,
}

public	enum	OutputMode
{
    Constant,Switched,Dimmed,
}

public	enum	PhotocellMode
{
    Disabled,Enabled,
}

public	enum	PowerState
{
    Off,On,
}

public	enum	EmergencyState
{
    Normal,Testing,Active,Failed,
}

public	enum	KeypadMode
{
    Standard,Locked,Override,
}

public	enum	SceneMode
{
    Static,Dynamic,
}

public enum ViewKind
{
    [Label("Group Adder View")]
    GroupAdder,
    
    [Label("Trigger Setup View")]
    TriggerSetup,
    
    [Label("Output Setup View")]
    OutputSetup,
    
    [Label("Photocell View")]
    Photocell,
    
    [Label("Emergency Mode View")]
    EmergencyMode,
    
    [Label("0-10V + CC View")]
    ZeroToTenVolt,
    
    [Label("Keypad Selector View")]
    KeypadSelector,
    
    [Label("AutomatedDemandResponseView")]
    AutomatedDemandResponse,
    
    [Label("Scene Builder Groups Only")]
    SceneBuilderGroupsOnly,
}

public	enum	ScheduleKind
{
    /// <summary>
    /// Daily is value 0 and is therefore the default ScheduleKind.
    /// </summary>
    Daily,Weekly,Monthly,Yearly,Manual,
}

#endregion

/// <summary>
/// As a struct with public mutable fields, GridPoint is copied on assignment, so changing X or Y on
/// a copy leaves the original unchanged.
/// </summary>
internal struct GridPoint
{
    public int X;
    public int Y;
}
