/*
 * Models a networked device whose JSON form is opt-in: only members marked with JsonProperty are
 * read or written, and most of them simply wrap a private field. Links to the owning Project's
 * networks, rooms, levels and diagnostics are stored as Guid ids and resolved on each read by
 * searching the matching Parent collection, so they return null whenever Parent is unset. Virtual
 * hooks such as Endpoints, GetTypePrefix, KindName and Reset2 are overridden by
 * DistributedControllerDevice, which ties the device to at most one Dimmer through that Dimmer's
 * DeviceId.
 */
using Oblania.Controller;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;

[JsonObject(MemberSerialization.OptIn)]
public class Device : DeviceTemplate, IEntity, IDeviceState, ICanUpdate, ErrorInfo
{
    public const string DeviceTypeName = "Device";

    /// <summary>
    /// Unknown is the first member and so the enum's default, which a device keeps until a status
    /// is set or read from JSON.
    /// </summary>
    public enum DeviceStatus
    {
        Unknown,
        Provisioned,
        Unprovisioned,
        Pending,
    }

    private String _name;
    private UInt64 _long_address;
    private UInt16 _logical_address;
    private Double _pos_x;
    private Double _pos_y;
    private Double _rot;
    private DeviceStatus _status;
    private String _ember_version;
    private String _serial_number;
    private String _hw_version;
    private int _display_order;
    private Controller.DeviceTypes _device_type;
    private String _bootloaderVersion;
    private DeviceFamilies.DeviceFamilyType _deviceFamilyType;
    private Project _parent;
    private bool _normalFirmware;

    private Oblania.Generated.OblaniaStatus _status_rsp;
    private string _status_type;

    [JsonProperty("nickname")]
    public virtual String Name
    {
        get { return this._name; }
        set { this._name = value; }
    }

    [JsonProperty("long_address")]
    public virtual UInt64 LongAddress
    {
        get { return this._long_address; }
        set { this._long_address = value; }
    }

    [JsonProperty("logical_address", NullValueHandling = NullValueHandling.Ignore)]
    public virtual UInt16 LogicalAddress
    {
        get { return this._logical_address; }
        set { this._logical_address = value; }
    }

    [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Double PositionX
    {
        get { return this._pos_x; }
        set { this._pos_x = value; }
    }

    [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Double PositionY
    {
        get { return this._pos_y; }
        set { this._pos_y = value; }
    }

    [JsonProperty("rotation_angle", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Double RotationAngle
    {
        get { return this._rot; }
        set { this._rot = value; }
    }

    [JsonProperty("status")]
    public DeviceStatus ProvisioningStatus 
    {
        get { return this._status; }
        set { this._status = value; }
    }
    /// <summary>
    /// Derived from ProvisioningStatus, yet serialized alongside it, so during deserialization
    /// whichever of the two is applied later wins; for example, status Pending followed by
    /// is_provisioned false leaves Unprovisioned.
    /// </summary>
    [JsonProperty("is_provisioned")]
    public virtual Boolean IsActive
    {
        get { return this.ProvisioningStatus == DeviceStatus.Provisioned; }
        set { if (value) this.ProvisioningStatus = DeviceStatus.Provisioned; else this.ProvisioningStatus = DeviceStatus.Unprovisioned; }
    }

    [JsonProperty("ember_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual String EmberVersion
    {
        get { return this._ember_version; }
        set { this._ember_version = value; }
    }

    [JsonProperty("serial_number", NullValueHandling = NullValueHandling.Ignore)]
    public virtual String SerialNumber
    {
        get { return this._serial_number; }
        set { this._serial_number = value; }
    }

    [JsonProperty("com_hw_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual String ComHwVersion
    {
        get { return this._hw_version; }
        set { this._hw_version = value; }
    }

    [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int DisplayOrder
    {
        get { return _display_order; }
        set { _display_order = value; }
    }

    [JsonProperty("device_type", NullValueHandling = NullValueHandling.Ignore)]
    public Controller.DeviceTypes DeviceType
    {
        get { return this._device_type; }
        set { this._device_type = value; }
    }

    [JsonProperty("bootloader_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual String BootloaderVersion
    {
        get { return this._bootloaderVersion; }
        set { this._bootloaderVersion = value; }
    }

    [JsonProperty("device_family_type", NullValueHandling = NullValueHandling.Ignore)]
    public virtual DeviceFamilies.DeviceFamilyType DeviceFamilyType
    {
        get { return this._deviceFamilyType; }
        set { this._deviceFamilyType = value; }
    }

    /// <summary>
    /// Looks up the network in Parent.Networks whose Id equals ZoneId; the setter stores only the
    /// id, and null is stored as Guid.Empty.
    /// </summary>
    [JsonIgnore]
    public virtual Network2 Schedule
    {
        get { return this.Parent == null ? null : this.Parent.Networks.FirstOrDefault(network => network.Id == this.ZoneId); }
        set { this.ZoneId = value == null ? Guid.Empty : value.Id; }
    }

    [JsonProperty("network_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid ZoneId
    {
        get;
        set;
    }

    /// <summary>
    /// Same id-based lookup as Schedule, using Parent.Rooms and GroupId.
    /// </summary>
    [JsonIgnore]
    public virtual Room Location
    {
        get { return this.Parent == null ? null : this.Parent.Rooms.Where(room => room.Id == this.GroupId).FirstOrDefault(); }
        set { this.GroupId = value == null ? Guid.Empty : value.Id; }
    }

    [JsonProperty("room_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid GroupId
    {
        get;
        set;
    }

    /// <summary>
    /// Same pattern again, using Parent.Levels and ProjectId.
    /// </summary>
    [JsonIgnore]
    public LevelRecord Status
    {
        get { return this.Parent == null ? null : this.Parent.Levels.Where(level => level.Id == this.ProjectId).FirstOrDefault(); }
        set { this.ProjectId = value == null ? Guid.Empty : value.Id; }
    }

    [JsonProperty("level_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid ProjectId
    {
        get;
        set;
    }

    /// <summary>
    /// Read-only; it finds the first report whose DeviceId matches this device, and EnsureAlerts is
    /// the member here that creates one.
    /// </summary>
    [JsonIgnore]
    public DiagnosticsReport DiagnosticAlerts
    {
        get { return this.Parent == null ? null : this.Parent.Diagnostics.Where(report => report.DeviceId == this.Id).FirstOrDefault(); }
    }

    [JsonProperty("location")]
    public Project Parent
    {
        get { return this._parent; }
        set { this._parent = value; }
    }

    [JsonIgnore]
    public bool IsMarked
    {
        get { return _normalFirmware; }
        set { _normalFirmware = value; }
    }

    [JsonIgnore]
    public Oblania.Generated.OblaniaStatus StatusResponse
    {
        get { return _status_rsp; }
        set { _status_rsp = value; }
    }

    [JsonIgnore]
    public string StatusType
    {
        get { return _status_type; }
        set { _status_type = value; }
    }

    [JsonIgnore]
    public virtual Device Self
    {
        get
        {
            return this;
        }
    }

    /// <summary>
    /// Unlike the other lookups this does not check Parent for null, so Parent must be set; it
    /// returns the first Hub that shares this device's ZoneId.
    /// </summary>
    [JsonIgnore]
    public Hub NetworkHub
    {
        get { return this.Parent.AllDevices.FirstOrDefault(device => (device is Hub) && device.ZoneId == this.ZoneId) as Hub; }
    }

    [JsonIgnore]
    public virtual Boolean IsHub
    {
        get { return false; }
    }

    [JsonIgnore]
    public virtual Boolean HasDistributedController
    {
        get { return false; }
    }

    /// <summary>
    /// A new empty set is built on each read, so adding to the result changes nothing; subclasses
    /// override this to return real contents.
    /// </summary>
    [JsonIgnore]
    public virtual ISet<MasterGroup> Endpoints
    {
        get { return new HashSet<MasterGroup>(); }
    }

    [JsonIgnore]
    public virtual ISet<LightingGroup> Bindings
    {
        get { return new HashSet<LightingGroup>(); }
    }

    /// <summary>
    /// The check is case-insensitive; for example "b123" gives true and "C9" gives false.
    /// </summary>
    [JsonIgnore]
    public bool IsManufacturedSerial
    {
        get { return (this.SerialNumber != null && (this.SerialNumber.ToUpper().StartsWith("A") || this.SerialNumber.ToUpper().StartsWith("B"))); }
    }

    /// <summary>
    /// True only when EmberVersion is set and does not begin with the string-table entry; a null
    /// version gives false.
    /// </summary>
    [JsonIgnore]
    public bool NeedsBootloader
    {
        get
        {
            return this.EmberVersion != null && !this.EmberVersion.StartsWith(StringTable.GetString(9772));
        }
    }

    [JsonIgnore]
    public virtual Boolean HasExtendedFeatures
    {
        get { return false; }
    }

    /// <summary>
    /// It has no JsonProperty, so under opt-in serialization it is never written, and the setter
    /// discards the value.
    /// </summary>
    public virtual Boolean ExtendedFeaturesEnabled
    {
        get 
        {
            return false;
        }
        set 
        { 

        }
    }

    /// <summary>
    /// These defaults stay in place when the JSON holds null for serial_number or ember_version,
    /// because NullValueHandling.Ignore skips null values while reading.
    /// </summary>
    [JsonConstructor]
    public Device()
    {
        this.SerialNumber = "";
        this.EmberVersion = StringTable.GetString(9764);
    }

    

    public string ToDebugString()
    {
        // Values are concatenated without escaping, and LongAddress is printed as uppercase hex;
        // for example, 255 becomes "FF".
        return "{ \"class\" : \"Device\", \"nickname\" : \"" + Name + "\", \"serial_number\" : \"" + SerialNumber + "\", \"logical_address\" : " + LogicalAddress + ", \"long_address\" : \"" + LongAddress.ToString("X") + "\", \"device_type\" : " + DeviceType + " }";
    }

    /// <summary>
    /// Parses "major.minor.build" and drops anything after a '+' in the build part; for example,
    /// "5.4.3+7" gives 5.4.3, while null, "5", "5.4" (third part missing, caught) or non-numeric
    /// parts all give 0.0.0.
    /// </summary>
    public Version GetFirmwareVersion()
    {
        if (EmberVersion == null) return new Version(0, 0, 0);
        String[] versions = EmberVersion.Split('.');
        if (versions.Length > 1)
        {
            try
            {
                int major = int.Parse(EmberVersion.Split('.')[0]);
                int minor = int.Parse(EmberVersion.Split('.')[1]);
                int build = int.Parse(EmberVersion.Split('.')[2].Split('+')[0]);

                return new Version(major, minor, build);
            }
            catch (Exception)
            {
            }
        }
        return new Version(0, 0, 0);
    }

    /// <summary>
    /// The serial number becomes the name unless it is null, empty or starts with "Product";
    /// otherwise prefix plus suffix is used, and with the base empty prefix a suffix of "3" yields
    /// "3".
    /// </summary>
    public virtual void SetDefaultName(string suffix)
    {
        if (SerialNumber != null && SerialNumber != "" && !SerialNumber.StartsWith("Product"))
        {
            this.Name = SerialNumber;
            return;
        }

        this.Name = this.GetDefaultNamePrefix() + suffix;
    }

    protected virtual string GetDefaultNamePrefix()
    {
        return "";
    }

    public virtual string GetTypePrefix()
    {
        return "Unknown Device";
    }

    /// <summary>
    /// The new report is not kept in a variable; the DiagnosticAlerts reads that follow only see it
    /// if it ends up in Parent.Diagnostics.
    /// </summary>
    public void EnsureAlerts(bool clear)
    {
        if (this.DiagnosticAlerts == null)
        {
            new DiagnosticsReport(this.Parent, this);
        }

        // Clearing resets the neighbor table, alert, note and label on the existing or new report.
        if (clear)
        {
            this.DiagnosticAlerts.NeighborTable = "";
            this.DiagnosticAlerts.Alert = Oblania.Controller.Controller.DiagAlerts.none;
            this.DiagnosticAlerts.Note = "";
            this.DiagnosticAlerts.Label = "";
        }
    }

    public virtual void Reset2()
    {
        // ToArray snapshots the matching groupings first, so the loop is not enumerating
        // Parent.Groupings while RemoveFromLocation runs; Parent must be non-null.
        foreach (Group ts in this.Parent.Groupings.Where(qr => qr.MemberId == this.Id).ToArray())
        {
            ts.RemoveFromLocation();
        }

        // Setting IsActive false writes Unprovisioned again, so both lines leave the same status.
        this.ProvisioningStatus = DeviceStatus.Unprovisioned;
        this.IsActive = false;
    }

    public virtual String KindName
    {
        get { return "d"; }
    }
}
// end class

[JsonObject(MemberSerialization.OptIn)]
public class DistributedControllerDevice : Device, ICanUpdate
{
    public const string DistributedTypeName = "DistributedController";

    /// <summary>
    /// Set to true only by the non-JSON constructor with a nonzero controllerValue or by Attach;
    /// Reset2 leaves it unchanged.
    /// </summary>
    private Boolean _isAssigned;

    [JsonIgnore]
    public virtual Dimmer DistributedController
    {
        // Finds the Dimmer whose DeviceId equals this Id; the setter links a dimmer by writing its
        // DeviceId, ignores null and, unlike Attach, does not set _isAssigned.
        get { return this.Parent == null ? null : this.Parent.Dimmers.Where(first => first.DeviceId == this.Id).FirstOrDefault(); }
        set { if (value != null) value.DeviceId = this.Id; }
    }

    [JsonIgnore]
    public override Boolean HasDistributedController
    {
        get { return this.DistributedController != null; }
    }

    [JsonIgnore]
    public Boolean IsAssigned
    {
        // True when either the flag was set or a dimmer is currently linked.
        get { return this._isAssigned || this.DistributedController != null; }
    }

    [JsonIgnore]
    public uint AssignedCount
    {
        // The lookup yields at most one dimmer, so the count is only ever 0 or 1.
        get { return this.DistributedController == null ? (uint) 0 : 1u; }
    }

    [JsonIgnore]
    public override ISet<MasterGroup> Endpoints
    {
        get
        {
            // A fresh set filled with the linked dimmer's Scenes; it stays empty when no dimmer is
            // linked.
            HashSet<MasterGroup> rc = new HashSet<MasterGroup>();
            if (this.DistributedController != null)
            {
                rc.UnionWith(this.DistributedController.Scenes);
            }

            return rc;
        }
    }

    /// <summary>
    /// Used for deserialization; unlike the other constructor it does not register the device with
    /// a project.
    /// </summary>
    [JsonConstructor]
    public DistributedControllerDevice()
    {
        this.DeviceType = Controller.DeviceTypes.DistributedController;
    }

    public DistributedControllerDevice(Project project, uint controllerValue = 0)
    {
        // Any nonzero value marks the device as assigned; for example, controllerValue 5 sets
        // _isAssigned to true, and 0 leaves it false.
        this._isAssigned = controllerValue == 0 ? false : true;

        this.ProvisioningStatus = DeviceStatus.Unknown;
        this.DeviceType = Controller.DeviceTypes.DistributedController;
        // Registers the device as a child of the project; project must not be null.
        project.AddChild<DistributedControllerDevice>(this);
    }

    public override String KindName
    {
        get { return "dc"; }
    }

    public bool IsSameDistributionState(DistributedControllerDevice controller)
    {
        // Compares only the IsAssigned flags; a null controller argument throws.
        return this.IsAssigned == controller.IsAssigned;
    }

    public void Attach(Dimmer c)
    {
        c.DeviceId = this.Id;
        this._isAssigned = true;
    }

    public override void Reset2()
    {
        // The base reset runs first, removing this device's groupings and marking it
        // unprovisioned.
        base.Reset2();

        if (this.DistributedController != null)
        {
            // ToList snapshots the lights so that removing each one does not disturb the
            // enumeration.
            foreach (LightState light in this.DistributedController.Lights.ToList())
            {
                light.RemoveFromLocation();
            }

            this.DistributedController.Delete();
        }

        // Clears LinkedKeypad on every analog output that points at this device, so no output
        // keeps a reference to the reset controller.
        foreach (AnalogOutputDevice output in this.Parent.AnalogIoConfigurations.Where(vb => vb.LinkedKeypad != null && vb.LinkedKeypad.Equals(this)))
        {
            output.LinkedKeypad = null;
        }
    }

    public override string GetTypePrefix()
    {
        // Prefix checks are case-sensitive, unlike IsManufacturedSerial; for example, "A12" gives
        // "Distributed Controller" but "a12" falls back to "Unknown Device".
        if (this.SerialNumber == null)
        {
            return base.GetTypePrefix();
        }
        if (this.SerialNumber.StartsWith("Product"))
            return "Distributed Controller";
        
        if (this.SerialNumber.StartsWith("A"))
            return "Distributed Controller";

        if (this.SerialNumber.StartsWith("B"))
            return "Distributed Controller";

        return base.GetTypePrefix();
    }

}
// end class
