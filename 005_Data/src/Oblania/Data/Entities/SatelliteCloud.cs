using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Oblania.Data.Entities
{
    using Version = System.Version;

    /// <summary>
    /// Hub device carrying its addressing, remote access settings and firmware version.
    /// </summary>
    public class SatelliteCloud : Device, ILocatable, IImxDevice
    {
        public const string Identifier = "SatelliteCloud";

        public override string GetIdentifier { get { return Identifier; } }

        /// <summary>
        /// Used by the JSON deserializer. The constructor sets APIAuthEnabled to true, so it stays
        /// true when the JSON omits it.
        /// </summary>
        [JsonConstructor]
        public SatelliteCloud()
            : base()
        {
            APIAuthEnabled = true;
            DeviceType = Oblania.Controller.Controller.DeviceTypes.SATELLITE_CLOUD;
        }

        public SatelliteCloud(Location location)
            : base()
        {
            APIAuthEnabled = true;
            DeviceType = Oblania.Controller.Controller.DeviceTypes.SATELLITE_CLOUD;
            // The location must not be null. The association is made after the defaults are set.
            location.AddAssociation(this);
        }

        /// <summary>
        /// Indicates whether this device has enabled API Auth
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty("api_auth_enabled", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool APIAuthEnabled { get; set; }

        /// <summary>
        /// Indicates whether or not a static IP address is enabled on the Hub. If false, the device will
        /// be configured to use DHCP to get its IP address.  Otherwise, it uses the static IP,
        /// SubnetMask and Gateway specified.
        /// </summary>
        [JsonProperty("static_ip_enabled", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool StaticIpEnabled { get; set; }

        /// <summary>
        /// The static IP address assigned to the device during configuration.  This value will not take
        /// effect unless the StaticIpEnabled flag is set to true.
        /// </summary>
        [JsonProperty("static_ip", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string StaticIp { get; set; }

        /// <summary>
        /// The static Gateway address on the Mobius hub.
        /// </summary>
        [JsonProperty("static_gateway", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string StaticGateway { get; set; }

        /// <summary>
        /// The static subnet mask on the Mobius hub.
        /// </summary>
        [JsonProperty("static_subnet_mask", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string StaticSubnetMask { get; set; }

        /// <summary>
        /// The username value that the Mobius hub should configure itself with such that it can be accessed remotely.
        /// </summary>
        [JsonProperty("telnet_username", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string TelnetUsername { get; set; }

        /// <summary>
        /// The password value that the Mobius hub should configure itself with such that it can be accessed remotely.
        /// </summary>
        [JsonProperty("telnet_password", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string TelnetPassword { get; set; }

        /// <summary>
        /// The port number that the Mobius hub should leverage in order to facilitate remote access.
        /// </summary>
        [JsonProperty("telnet_port", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int TelnetPort { get; set; }

        /// <summary>
        /// Indicates whether telnet is enabled
        /// </summary>
        [JsonProperty("telnet_enabled", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool TelnetEnabled { get; set; }


        /// <summary>
        /// Without NullValueHandling, a null version is written as an explicit JSON null.
        /// </summary>
        [JsonProperty("imx_version")]
        public virtual string ImxVersion { get; set; }

        [JsonProperty("controller_hw_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string ControllerHwVersion { get; set; }

        [JsonProperty("pan_id")]
        public Guid PanId { get; set; }

        #region Provisioning

        [JsonIgnore]
        public ProvisioningObject ProvisioningInfo { get; set; }

        #endregion Provisioning

        #region Capabilities
        [JsonIgnore]
        public override bool HasCPU
        {
            get
            {
                return true;
            }
        }

        [JsonIgnore]
        public override bool HasThirdPartyIO
        {
            get
            {
                return true;
            }
        }

        #endregion Capabilities

        #region Misc

        /// <summary>
        /// enum to indicate hub IP mode: DHCP or STATIC
        /// </summary>
        public enum HubIpMode
        {
            DHCP,
            Static
        }

        /// <summary>
        /// get hub IP mode string
        /// </summary>
        public static string GetHubIpMode(SatelliteCloud hub)
        {
            if (!hub.StaticIpEnabled)
            {
                    // Returns "DHCP" when static IP is off; the enum member names are the returned
                    // text.
                    return Enum.GetName(typeof(HubIpMode), HubIpMode.DHCP);
            }
            else
            {
                    return Enum.GetName(typeof(HubIpMode), HubIpMode.Static);
            }
        }

        /// <summary>
        /// get hub IP mode string overloaded method to pass boolean value
        /// </summary>
        public static string GetHubIpMode(bool staticIpEnabled)
        {
            if (!staticIpEnabled)
            {
                return Enum.GetName(typeof(HubIpMode), HubIpMode.DHCP);
            }
            else
            {
                return Enum.GetName(typeof(HubIpMode), HubIpMode.Static);
            }
        }

        /// <summary>
        /// get hub oauth mode string
        /// </summary>
        public static string GetHubOAuthMode(bool enabled)
        {
            // The returned text is fixed to exactly "Enabled" or "Disabled".
            if (!enabled)
            {
                return "Disabled";
            }
            else
            {
                return "Enabled";
            }
        }

        /// <summary>
        /// Gets Controller version
        /// </summary>
        public Version GetControllerVersion()
        {
            // Expects "major.minor.revision", optionally followed by "+suffix". For example,
            // "2.5.13+abc" gives 2.5.13.
            try
            {
                var major = int.Parse(ImxVersion.Split('.')[0]);
                var minor = int.Parse(ImxVersion.Split('.')[1]);
                // The part after '+' is dropped, but any other text in the third part makes Parse
                // throw.
                var revision = int.Parse(ImxVersion.Split('.')[2].Split('+')[0]);

                return new Version(major, minor, revision);
            }
            catch (Exception)
            {
                // A null, short or non-numeric version yields 0.0.0 instead of throwing, so
                // callers cannot tell unparsed from zero.
                return new Version(0, 0, 0);
            }
        }
        #endregion

        #region ILocatable implementation

        /// <summary>
        /// Get device type string
        /// </summary>
        public override string GetDeviceTypeText()
        {
            return "N4 Hub";
        }

        #endregion ILocatable implementation

        #region Devices

        public IEnumerable<Device> Devices
        {
            get
            {
                // Lists the provisioned devices on this hub's network, excluding the hub itself,
                // virtual devices and devices with no network. Location must be set.
                return this.Location.ProvisionedDevices.Where(ch => !ch.Equals(this) && !ch.IsVirtual && ch.Network != null && ch.Network.Equals(this.Network));
            }
        }

        #endregion Devices

        public override void Deprovision()
        {
            // The network is marked inactive only when this hub is its parent, and this is done
            // before the base deprovision runs.
            if (Network != null && Network.ParentDevice == this)
            {
                Network.Status = Network.NetworkStatus.Inactive;
            }

            base.Deprovision();
        }
    }
}
