/*
 * Models a hub device that always reports itself as a controller, carrying JSON-mapped network,
 * telnet and version settings. Both constructors turn API authentication on and set the device
 * type to Hub; the project constructor then registers the hub with that project.
 * GetProtocolVersion parses the version string kept in Label, ChildDevices filters the parent's
 * devices by shared schedule, and Reset2 restores the schedule channel before the base reset runs.
 */
using Oblania.Controller;
using Oblania.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

public class Hub : Device, ICanUpdate, IVersionedInfo
{
    public const string CloudName = "SatelliteCloud";

    /// <summary>
    /// A default no-parameter constructor, we need it to perform a full generic next op
    /// </summary>
    [JsonConstructor]
    public Hub()
    {
        // Json.NET uses this constructor when deserializing, so ApiAuthEnabled starts true and
        // changes only if the JSON carries api_auth_enabled.
        this.ApiAuthEnabled = true;
        this.DeviceType = Controller.DeviceTypes.Hub;
    }
    public override string KindName
    {
        get
        {
            return "hub";
        }
    }

    public Hub(Project project)
    {
        this.ApiAuthEnabled = true;
        this.DeviceType = Controller.DeviceTypes.Hub;
        // Registration happens last, so the project receives a hub whose ApiAuthEnabled and
        // DeviceType are already set.
        project.AddChild<Hub>(this);
    }

    public enum HubIpMode
    {
        DHCP,
        Static
    }

    private bool apiAuthEnabled;

    /// <summary>
    /// The starting value of true comes from the constructors assigning it; the DefaultValue
    /// attribute only affects serialization when default-value handling is configured.
    /// </summary>
    [DefaultValue(true)]
    [JsonProperty("api_auth_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool ApiAuthEnabled
    {
        get
        {
            return apiAuthEnabled;
        }
        set
        {
            apiAuthEnabled = value;
        }
    }

    private bool staticIpEnabled;

    [JsonProperty("static_ip_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool StaticIpEnabled
    {
        get
        {
            return staticIpEnabled;
        }
        set
        {
            staticIpEnabled = value;
        }
    }

    private string staticIp;

    [JsonProperty("static_ip", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string StaticIp
    {
        get
        {
            return staticIp;
        }
        set
        {
            staticIp = value;
        }
    }

    private string staticGateway;

    [JsonProperty("static_gateway", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string StaticGateway
    {
        get
        {
            return staticGateway;
        }
        set
        {
            staticGateway = value;
        }
    }

    private string staticSubnetMask;

    [JsonProperty("static_subnet_mask", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string StaticSubnetMask
    {
        get
        {
            return staticSubnetMask;
        }
        set
        {
            staticSubnetMask = value;
        }
    }

    private string telnetUsername;

    [JsonProperty("telnet_username", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string TelnetUsername
    {
        get
        {
            return telnetUsername;
        }
        set
        {
            telnetUsername = value;
        }
    }

    private string telnetPassword;

    [JsonProperty("telnet_password", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string TelnetPassword
    {
        get
        {
            return telnetPassword;
        }
        set
        {
            telnetPassword = value;
        }
    }

    private int telnetPort;

    [JsonProperty("telnet_port", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int TelnetPort
    {
        get
        {
            return telnetPort;
        }
        set
        {
            telnetPort = value;
        }
    }

    private bool telnetEnabled;

    [JsonProperty("telnet_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool TelnetEnabled
    {
        get
        {
            return telnetEnabled;
        }
        set
        {
            telnetEnabled = value;
        }
    }

    private string label;

    /// <summary>
    /// Although named Label, this field holds the version string read and written under
    /// imx_version, which GetProtocolVersion parses; it has no NullValueHandling, so a null value
    /// is written as null.
    /// </summary>
    [JsonProperty("imx_version")]
    public virtual string Label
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

    private string description;

    [JsonProperty("controller_hw_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }

    private Guid panId;

    /// <summary>
    /// Guid is not nullable, so pan_id is always written even when never assigned.
    /// </summary>
    [JsonProperty("pan_id")]
    public Guid PanId
    {
        get
        {
            return panId;
        }
        set
        {
            panId = value;
        }
    }

    private ControllerLink controllerLink;

    /// <summary>
    /// The controller link is runtime state only and is neither written to nor restored from JSON.
    /// </summary>
    [JsonIgnore]
    public ControllerLink ControllerLink
    {
        get
        {
            return controllerLink;
        }
        set
        {
            controllerLink = value;
        }
    }

    [JsonIgnore]
    public override bool IsController
    {
        get
        {
            return true;
        }
    }

    [JsonIgnore]
    public override bool HasDistributedController
    {
        get
        {
            return true;
        }
    }

    public static string GetIpModeName(Hub hub)
    {
        // Enum.GetName returns the member name, so the result is exactly Static or DHCP and
        // changes if those members are renamed; a null hub throws.
        return hub.StaticIpEnabled ? Enum.GetName(typeof(HubIpMode), HubIpMode.Static) : Enum.GetName(typeof(HubIpMode), HubIpMode.DHCP);
    }

    public static string GetIpModeName(bool isStatic)
    {
        return isStatic ? Enum.GetName(typeof(HubIpMode), HubIpMode.Static) : Enum.GetName(typeof(HubIpMode), HubIpMode.DHCP);
    }

    public static string GetEnabledText(bool enabled)
    {
        return enabled ? "Enabled" : "Disabled";
    }

    /// <summary>
    /// Takes the version string from the LCU and converts it to a .NET Version object
    /// </summary>
    public Version GetProtocolVersion()
    {
        // A null Label, fewer than three parts, a non-numeric part or a negative number all throw
        // inside this block and yield version 0.0.0 instead.
        try
        {
            // For a Label of 1.4.12+abc the parts are 1, 4 and 12+abc, and splitting the third at
            // '+' gives build 12, so the result is 1.4.12; any fourth part is ignored.
            var versionComponents = this.Label.Split('.');
            var major = int.Parse(versionComponents[0]);
            var minor = int.Parse(versionComponents[1]);
            var build = int.Parse(versionComponents[2].Split('+')[0]);

            var version = new Version(major, minor, build);

            return version;
        }
        catch (Exception)
        {
            // something failed, return a bogus version object
            return new Version(0, 0, 0);
        }
    }

    public override string GetTypePrefix()
    {
        return "hub";
    }

    /// <summary>
    /// Gets all devices which are not this one and share this hub's schedule
    /// </summary>
    public IEnumerable<Device> ChildDevices
    {
        get
        {
            // The Where is re-evaluated on each enumeration, so the result reflects the parent's
            // devices at that moment; Parent must be set.
            return Parent.AllDevices.Where(IsChildDevice);
        }
    }

    public override void Reset2()
    {
        // Only a hub that coordinates its schedule resets that schedule's channel, and it does so
        // before the base reset runs.
        if (null != Schedule && Schedule.Coordinator == this)
        {
            Schedule.Channel = Network2.ChannelKind.Default;
        }

        base.Reset2();
    }

    private bool IsChildDevice(Device device)
    {
        // Excludes the hub itself, deleted devices and devices without a schedule before comparing
        // schedules with Equals.
        return !device.Equals(this) &&
               !device.IsDeleted && device.Schedule != null && device.Schedule.Equals(Schedule);
    }
}
