/*
 * Holds one device's diagnostic state within a project and serializes it to JSON under snake_case
 * keys. The state covers the raw neighbor and broadcast acknowledgement strings, connectivity,
 * alert, device type and electrical readings. The report stores only the device's Id and finds the
 * device on demand by searching its Location's devices, so SourceDevice returns nothing until
 * Location is set. For satellite devices it rolls the alerts of visible child lamp devices into
 * one effective alert using a fixed priority ranking, and it can list the children that carry a
 * given alert.
 */
using com.oblania.API.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Diagnostic entity for module status.
/// </summary>
public class DiagnosticsReport : Entity, IEntity, ICanUpdate
{
    public const String DiagnosticsKind = "Diagnostics";

    /// <summary>
    /// List of all devices in the neighbor network with their connectivity.
    /// </summary>
    private string _neighborTable;
    /// <summary>
    /// List of all devices in the broadcast network with their acknowledgement results.
    /// </summary>
    private string _ack;
    private Oblania.Controller.Controller.NetworkConnectivity _connectivity;
    private Oblania.Controller.Controller.DiagAlerts _alert;
    private int _number_of_linears;
    private Oblania.Controller.Controller.DeviceTypes _device_type;
    private String _linearLineSense;
    private DeviceFamilies.DimmerFaultCode _dimmerFaultCode;
    private uint _acMagnitude;
    private string _hardware;
    private string _serialNumber;
    private Project _location;
    private Guid _deviceId;

    /// <summary>
    /// Used by the JSON deserializer; leaves every field at its default, including an empty
    /// DeviceId and a null Location.
    /// </summary>
    [JsonConstructor]
    internal DiagnosticsReport() { }

    /// <summary>
    /// Registers the report with the project first, then fills placeholder values until the device
    /// reports. device must not be null: the SourceDevice setter tolerates null, but reading
    /// device.DeviceType does not.
    /// </summary>
    public DiagnosticsReport(Project location, Device device)
    {
        location.AddChild<DiagnosticsReport>(this);
        this.SourceDevice = device;
        this.DeviceType = device.DeviceType;
        this.Connectivity = Oblania.Controller.Controller.NetworkConnectivity.NotAvailable; // no info yet
        // NoMsgsReceived is the lowest rank in DetermineUpAlert, so until real data arrives any
        // child alert, even NotAvailable, takes precedence in EffectiveAlert.
        this.Alert = Oblania.Controller.Controller.DiagAlerts.NoMsgsReceived; // no info yet
        this.NeighborTable = ""; // no info yet
        this.NumOfLinears = 0; // no info yet
    }

    /// <summary>
    /// String corresponding to the broadcast neighbor table.
    /// </summary>
    [JsonProperty("neighbor_table")]
    public virtual string NeighborTable
    {
        get 
        {
            return _neighborTable;
        }
        set 
        {
            _neighborTable = value;
        }
    }
    /// <summary>
    /// String that corresponds to the broadcast ack results.
    /// </summary>
    [JsonProperty("broadcast_ack_results")]
    public virtual string BroadcastAckResults
    {
        get { return _ack; }
        set { _ack = value; }
    }

    /// <summary>
    /// Connectivity results for neighbors.
    /// </summary>
    [JsonProperty("connectivity")]
    public virtual Oblania.Controller.Controller.NetworkConnectivity Connectivity
    {
        get { return _connectivity; }
        set { _connectivity = value; }
    }
    /// <summary>
    /// Alert condition. 
    /// </summary>
    [JsonProperty("alert")]
    public virtual Oblania.Controller.Controller.DiagAlerts Alert
    {
        get { return _alert; }
        set { _alert = value; }
    }
    /// <summary>
    /// Number of linear entities that are followers to this device.
    /// </summary>
    [JsonProperty("num_of_linears")]
    public virtual int NumOfLinears
    {
        get { return _number_of_linears; }
        set { _number_of_linears = value; }
    }
    /// <summary>
    /// Device type. Uses the Controller.DeviceTypes enum
    /// </summary>
    [JsonProperty("device_type")]
    public virtual Oblania.Controller.Controller.DeviceTypes DeviceType
    {
        get { return _device_type; }
        set { _device_type = value; }
    }

    [JsonProperty("linear_line_sense")]
    public virtual String LinearLineSense
    {
        get { return _linearLineSense; }
        set { _linearLineSense = value; }
    }

    [JsonProperty("dimmer_fault_code")]
    public virtual DeviceFamilies.DimmerFaultCode DimmerFaultCode
    {
        get { return _dimmerFaultCode; }
        set { _dimmerFaultCode = value; }
    }

    [JsonProperty("ac_magnitude")]
    public virtual uint AcMagnitude
    {
        get { return _acMagnitude; }
        set { _acMagnitude = value; }
    }

    /// <summary>
    /// Own alert combined with the alerts of the child devices.
    /// </summary>
    [JsonIgnore]
    public virtual Oblania.Controller.Controller.DiagAlerts EffectiveAlert
    {
        get
        {
            // Starts from this report's own Alert and folds in each child's alert pairwise. For
            // example, own OK with children VoltageLow then TemperatureHot gives VoltageLow, then
            // TemperatureHot. A device that is not a satellite, or cannot be found, returns Alert
            // unchanged.
            Oblania.Controller.Controller.DiagAlerts upAlert = Alert;
            // SourceDevice repeats the linear search over Location.AllDevices on each read, so the
            // device is looked up twice here.
            if (SourceDevice is SatelliteDevice)
            {
                foreach (LampDevice m in ((SatelliteDevice)SourceDevice).VisibleChildDevices)
                {
                    upAlert = DetermineUpAlert(upAlert, m.DiagnosticAlerts.Alert);
                }
            }
            return upAlert;
        }
    }

    /// <summary>
    /// Label and Note are excluded from JSON, so their values are lost when the report is
    /// serialized and deserialized.
    /// </summary>
    [JsonIgnore]
    public String Label
    {
        get { return _hardware; }
        set { _hardware = value; }
    }

    [JsonIgnore]
    public String Note
    {
        get { return _serialNumber; }
        set { _serialNumber = value; }
    }

    [JsonProperty("location")]
    public Project Location
    {
        get { return _location; }
        set { _location = value; }
    }

    /// <summary>
    /// Device linked to this diagnostic, looked up in the location.
    /// </summary>
    [JsonIgnore]
    public virtual Device SourceDevice
    {
        get
        {
            // Returns the first device whose Id equals DeviceId, or null when there is no location
            // or no match.
            if (Location == null) return null;
            return Location.AllDevices.Where(p => p.Id == DeviceId).FirstOrDefault();
        }
        set
        {
            // Stores only the Id; passing null writes Guid.Empty.
            DeviceId = (value == null) ? Guid.Empty : value.Id; 
        }
    }

    /// <summary>
    /// Device id.
    /// 
    /// Used for quick querries to avoid loading device.
    /// </summary>
    [JsonProperty("device_id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid DeviceId
    {
        get { return _deviceId; }
        set { _deviceId = value; }
    }

    /// <summary>
    /// Returns the first alert in this fixed ranking that either argument holds: Failure,
    /// InvalidValue, BulbCircuitFailed, TemperatureHot, TemperatureVeryHot, ZeroCross,
    /// TemperatureLow, VoltageLow, VoltageHigh, OK, NotAvailable. If neither argument matches, it
    /// returns NoMsgsReceived. The result does not depend on argument order, so the order of child
    /// devices does not matter.
    /// </summary>
    Oblania.Controller.Controller.DiagAlerts DetermineUpAlert(Oblania.Controller.Controller.DiagAlerts val1, Oblania.Controller.Controller.DiagAlerts val2)
    {
        if (val1 == Oblania.Controller.Controller.DiagAlerts.Failure
            || val2 == Oblania.Controller.Controller.DiagAlerts.Failure)
        {
            return Oblania.Controller.Controller.DiagAlerts.Failure;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.InvalidValue
            || val2 == Oblania.Controller.Controller.DiagAlerts.InvalidValue)
        {
            return Oblania.Controller.Controller.DiagAlerts.InvalidValue;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.BulbCircuitFailed
            || val2 == Oblania.Controller.Controller.DiagAlerts.BulbCircuitFailed)
        {
            return Oblania.Controller.Controller.DiagAlerts.BulbCircuitFailed;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.TemperatureHot
            || val2 == Oblania.Controller.Controller.DiagAlerts.TemperatureHot)
        {
            return Oblania.Controller.Controller.DiagAlerts.TemperatureHot;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.TemperatureVeryHot
            || val2 == Oblania.Controller.Controller.DiagAlerts.TemperatureVeryHot)
        {
            return Oblania.Controller.Controller.DiagAlerts.TemperatureVeryHot;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.ZeroCross
            || val2 == Oblania.Controller.Controller.DiagAlerts.ZeroCross)
        {
            return Oblania.Controller.Controller.DiagAlerts.ZeroCross;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.TemperatureLow
            || val2 == Oblania.Controller.Controller.DiagAlerts.TemperatureLow)
        {
            return Oblania.Controller.Controller.DiagAlerts.TemperatureLow;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.VoltageLow
            || val2 == Oblania.Controller.Controller.DiagAlerts.VoltageLow)
        {
            return Oblania.Controller.Controller.DiagAlerts.VoltageLow;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.VoltageHigh
            || val2 == Oblania.Controller.Controller.DiagAlerts.VoltageHigh)
        {
            return Oblania.Controller.Controller.DiagAlerts.VoltageHigh;
        }
        // OK outranks NotAvailable and NoMsgsReceived, so one child reporting OK hides siblings
        // that have sent nothing; OK with NoMsgsReceived gives OK.
        if (val1 == Oblania.Controller.Controller.DiagAlerts.OK
            || val2 == Oblania.Controller.Controller.DiagAlerts.OK)
        {
            return Oblania.Controller.Controller.DiagAlerts.OK;
        }
        if (val1 == Oblania.Controller.Controller.DiagAlerts.NotAvailable
            || val2 == Oblania.Controller.Controller.DiagAlerts.NotAvailable)
        {
            return Oblania.Controller.Controller.DiagAlerts.NotAvailable;
        }
        return Oblania.Controller.Controller.DiagAlerts.NoMsgsReceived;
    }

    /// <summary>
    /// Returns a fixed lowercase name, which differs in case from the DiagnosticsKind constant.
    /// </summary>
    public String DiagnosticsKindName
    {
        get
        {
            return "diagnostics";
        }
    }

    public IEnumerable<LampDevice> GetMembersWithAlert(Oblania.Controller.Controller.DiagAlerts member_alert)
    {
        // Matches each visible child's DiagnosticAlerts.Alert exactly against member_alert. The
        // HashSet drops repeated children and has no guaranteed order. The result is empty when
        // the source device is not a satellite or cannot be found.
        HashSet<LampDevice> membershipsOfAlert = new HashSet<LampDevice>();
        if (this.SourceDevice is SatelliteDevice)
        {
            foreach (LampDevice m in ((SatelliteDevice)this.SourceDevice).VisibleChildDevices)
            {
                if (m.DiagnosticAlerts.Alert == member_alert)
                {
                    membershipsOfAlert.Add(m);
                }
            }
        }
        return membershipsOfAlert;
    }
}
