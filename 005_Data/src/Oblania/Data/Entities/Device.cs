/*
 * Holds one networked device's record: its addresses, position, status, firmware strings and the
 * ids of the network, room and level it belongs to. Only members marked with JsonProperty are
 * serialized. The related Network, Room, Level, Diagnostics and parent objects are not stored.
 * They are looked up on demand in the owning Location by id, so each is null until Location is set
 * and holds an entry with the matching id. Status drives IsProvisioned, and Deprovision removes
 * the device's groupings before marking it deprovisioned. Subclasses refine naming, type text,
 * group sets and capability flags through the virtual members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using Oblania.Generated;
using static EnumCodec;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    using Version = System.Version;

    /// <summary>
    /// OptIn means only members carrying JsonProperty are read or written; Location is one of them,
    /// so a serialized device includes its location object.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Device : TemplatedItem, ISyncable, ILocatableDevice, ILocatable
    {
        /// <summary>
        /// Hides the base class constant; GetIdentifier returns it, and subclasses hide it again
        /// with their own name.
        /// </summary>
        public new const string Identifier = "Device";
        private string _name;
        private UInt64 _longAddress;
        private UInt16 _logicalAddress;
        private Double _position_x;
        private Double _position_y;
        private Double _rotationAngle;
        private DeviceStatus _status;
        private string _emberVersion;
        private string _serialNumber;
        private string _comHwVersion;
        private int _displayOrder;
        private Controller.Controller.DeviceTypes _deviceType;
        private string _bootloaderVersion;
        private Guid _networkId;
        private Guid _roomId;
        private Guid _levelId;
        private DeviceFamilyType _DeviceFamilyType;

        #region Enums
        /// <summary>
        /// Many names are aliases. Up, Connected, Active, ONLINE, Online, Found and Installed all
        /// equal Provisioned, so Status == Provisioned is true for any of them. BeingImported
        /// equals Discovered, and DecommissionedHistoric and Unprovisioned equal Deprovisioned.
        /// Only AddLampFailed (4) and OFFLINE (5) differ from the first four values. Turning a
        /// shared value back into a name can give any of its aliases.
        /// </summary>
        public enum DeviceStatus
        {
            Discovered,
            Provisioned,
            Deprovisioned,
            Unknown,
            Up = Provisioned,
            Connected = Provisioned,
            // A satellite whose lamps could not be added to their groups (008's DeviceGroupManager).
            AddLampFailed = 4,
            // A satellite channel's lamp that the satellite reports (008's DeviceExtensions).
            Active = Provisioned,
            // 008's NetworkProvisioner: a device joined and answering, one found (the sync timestamp's provisioned
            // device), a replaced device kept for history, and a satellite's lamp it no longer reaches (no member of
            // that meaning).
            ONLINE = Provisioned,
            Online = Provisioned,
            Found = Provisioned,
            DecommissionedHistoric = Deprovisioned,
            OFFLINE = 5,
            // 008's CloudController: a USB station record made when the station is first found.
            BeingImported = Discovered,
            // 008's SatelliteProvisioner: a linear lamp record replaced by another module.
            Unprovisioned = Deprovisioned,
            // 008's location publish: a switch dimmer's device in the installation.
            Installed = Provisioned
        }
        #endregion

        #region Properties
        [JsonProperty("nickname")]
        public virtual string Name
        {
            get => _name;
            set => _name = value;
        }

        [JsonProperty("long_address")]
        public virtual UInt64 LongAddress
        {
            get => _longAddress;
            set => _longAddress = value;
        }

        [JsonProperty("logical_address", NullValueHandling = NullValueHandling.Ignore)]
        public virtual UInt16 LogicalAddress
        {
            get => _logicalAddress;
            set => _logicalAddress = value;
        }

        [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_X
        {
            get => _position_x;
            set => _position_x = value;
        }

        [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_Y
        {
            get => _position_y;
            set => _position_y = value;
        }

        [JsonProperty("rotation_angle", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double RotationAngle
        {
            get => _rotationAngle;
            set => _rotationAngle = value;
        }

        [JsonProperty("status")]
        public DeviceStatus Status
        {	
            get => _status;
            set => _status = value;
        }

        [JsonProperty("is_provisioned")]
        public virtual bool IsProvisioned
        {
            // True only for the shared Provisioned value, so every alias of it also counts as
            // provisioned, while AddLampFailed and OFFLINE count as not provisioned.
            get => Status == DeviceStatus.Provisioned;
            set
            {
                // Setting false turns Provisioned into Deprovisioned and leaves Discovered or
                // Unknown as they are, so a false read from JSON keeps the stored status.
                if (value)
                {
                    Status = DeviceStatus.Provisioned;
                }
                else if (Status == DeviceStatus.Provisioned)
                {
                    Status = DeviceStatus.Deprovisioned;
                }
            }
        }

        [JsonProperty("ember_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string EmberVersion
        {
            get => _emberVersion;
            set => _emberVersion = value;
        }

        [JsonProperty("serial_number", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string SerialNumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }

        /// <summary>The serial number, as 007's device replacement looks a device up by it.</summary>
        [JsonIgnore]
        public virtual string Uri => SerialNumber;

        [JsonProperty("com_hw_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string ComHwVersion
        {
            get { return _comHwVersion; }
            set { _comHwVersion = value; }
        }

        [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }

        [JsonProperty("device_type", NullValueHandling = NullValueHandling.Ignore)]
        public Controller.Controller.DeviceTypes DeviceType
        {
            get => _deviceType;
            set => _deviceType = value;
        }

        [JsonProperty("bootloader_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string BootloaderVersion
        {
            get => _bootloaderVersion;
            set => _bootloaderVersion = value;
        }

        [JsonProperty("device_family_type", NullValueHandling = NullValueHandling.Ignore)]
        public virtual DeviceFamilyType DeviceFamilyType
        {
            get => _DeviceFamilyType;
            set => _DeviceFamilyType = value;
        }

        /// <summary>
        /// Looked up in Location.Networks on each read; null when Location is null or no network
        /// has NetworkId. Setting null stores Guid.Empty.
        /// </summary>
        [JsonIgnore]
        public virtual Network Network
        {
            get => Location?.Networks.FirstOrDefault(aa => aa.Id == NetworkId);
            set => NetworkId = value != null ? value.Id : Guid.Empty;
        }

        [JsonProperty("network_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid NetworkId
        {
            get => _networkId;
            set => _networkId = value;
        }

        /// <summary>
        /// Same lookup as Network, against Location.Rooms by RoomId; the setter stores the room's
        /// Id, or Guid.Empty for null.
        /// </summary>
        [JsonIgnore]
        public virtual Room Room
        {
            get => Location?.Rooms
                .Where(ab => ab.Id == RoomId)
                .FirstOrDefault();
            set => RoomId = value != null ? value.Id : Guid.Empty;
        }

        [JsonProperty("room_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid RoomId
        {
            get => _roomId;
            set => _roomId = value;
        }

        /// <summary>
        /// Not virtual, unlike Room and Network, but otherwise the same id lookup, here in
        /// Location.Levels by LevelId.
        /// </summary>
        [JsonIgnore]
        public Level Level
        {
            get => Location?.Levels
                .Where(ac => ac.Id == LevelId)
                .FirstOrDefault();
            set => LevelId = value != null ? value.Id : Guid.Empty;
        }

        [JsonProperty("level_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid LevelId
        {
            get => _levelId;
            set => _levelId = value;
        }

        /// <summary>
        /// Found as the Diagnostics entry whose DeviceId equals this device's Id;
        /// InitializeDiagnostics creates one when none exists.
        /// </summary>
        [JsonIgnore]
        public Diagnostics Diagnostics
            => Location?.Diagnostics.Where(ad => ad.DeviceId == Id).FirstOrDefault();

        private Location _location;

        [JsonProperty("location")]
        public Location Location
        {
            get => _location;
            set => _location = value;
        }

        [JsonIgnore]
        public bool BrownoutState { get; set; }

        [JsonIgnore]
        public OblaniaStatus LastFailureStatus { get; set; }

        [JsonIgnore]
        public string LastFailedMessage { get; set; }

        /// <summary>
        /// The base device is its own ZigBee parent; subclasses can override this to point
        /// elsewhere.
        /// </summary>
        [JsonIgnore]
        public virtual Device ParentZigBeeDevice => this;

        /// <summary>
        /// First provisioned SatelliteCloud in the location that shares this device's NetworkId, or
        /// null when none does.
        /// </summary>
        [JsonIgnore]
        public SatelliteCloud ParentSatelliteCloud => Location.ProvisionedDevices.FirstOrDefault(ae => ae is SatelliteCloud && ae.NetworkId == NetworkId) as SatelliteCloud;

        [JsonIgnore]
        public virtual bool HasCPU => false;

        [JsonIgnore]
        public virtual bool HasThirdPartyIO => false;

        /// <summary>
        /// Each read returns a new empty set, so adding to it changes nothing on the device;
        /// DistributedController overrides this with its dimmer's groups.
        /// </summary>
        [JsonIgnore]
        public virtual ISet<MasterGroup> AllMasterGroups => new HashSet<MasterGroup>();

        [JsonIgnore]
        public virtual ISet<Group> AllEmitterGroups => new HashSet<Group>();

        /// <summary>
        /// The prefix check ignores case, so a serial starting with "kj" also counts; a null serial
        /// never does.
        /// </summary>
        [JsonIgnore]
        public bool IsRepeater => SerialNumber != null && (SerialNumber.ToUpper()
                                                               .StartsWith("KJ") || SerialNumber.ToUpper()
                                                                                         .StartsWith("BK")); //Quick way to determine if this device is an X2 repeater

        /// <summary>
        /// Ordered as text, not as numbers. "1.2.0" compares after "1.1.1+0" and qualifies, and
        /// "1.1.1+0" itself compares equal and qualifies. The constructor default "0.0.0" does not,
        /// and a null version never does.
        /// </summary>
        [JsonIgnore]
        public bool SupportsSerialNumberQuery => EmberVersion != null && EmberVersion.CompareTo("1.1.1+0") != -1;

        [JsonIgnore]
        public virtual bool DeviceIsX2 { get; } = false;

        /// <summary>
        /// Always false here, and the setter discards the value; subclasses may override both.
        /// </summary>
        public virtual bool IsVirtual
        {
            get => false;
            set {}
        }
        #endregion


        /// <summary>
        /// Starts with an empty serial number and version "0.0.0". Until real values arrive,
        /// SetDefaultName takes the prefix branch and SupportsSerialNumberQuery is false.
        /// </summary>
        [JsonConstructor]
        public Device()
        {
            SerialNumber = "";
            EmberVersion = "0.0.0";
        }

        /// <summary>
        /// Builds a multi-line description that starts with a newline; the long address is printed
        /// as uppercase hex, so 6699 becomes 0x1A2B.
        /// </summary>
        public string DeviceIdentifier()
        {
            return "\nName:            " +
                Name +
                "\nSN:              " +
                SerialNumber +
                "\nLogical:         " +
                LogicalAddress +
                "\nMAC:             0x" +
                LongAddress.ToString("X") +
                "\nDevice Type:     " +
                DeviceType;
        }

		/// <summary>
		/// Parses major.minor.build from a string like "1.2.3+4" into Version(1, 2, 3), dropping
		/// the part after '+'. A null string, fewer than three dot-separated parts, or a
		/// non-numeric part all give 0.0.0 instead of throwing.
		/// </summary>
		public Version GetEmberVersion()
		{
			if (EmberVersion != null)
			{
                try
                {
                    int majorVersion = int.Parse(EmberVersion.Split('.')[0]);
                    int minorVersion = int.Parse(EmberVersion.Split('.')[1]);
                    int buildNumber = int.Parse(EmberVersion.Split('.')[2].Split('+')[0]);
                    return new Version(majorVersion, minorVersion, buildNumber);
                }
                catch (Exception)
                {
                    return new Version(0, 0, 0);
                }
			}
			else
			{
                return new Version(0, 0, 0);
			}
		}

        public virtual void SetDefaultName(string deviceIdentifier)
        {
            // A serial beginning with a NUL character counts as missing, like null or empty; any
            // other serial becomes the name.
            if (SerialNumber != null && SerialNumber != "" && !SerialNumber.StartsWith("\0"))
            {
                Name = SerialNumber;
            }
            else
            {
                // The base prefix is empty, so identifier "0x1A" gives the name "0x1A"; subclasses
                // prepend their own prefix through GetDefaultNamePrefix.
                Name = GetDefaultNamePrefix() + deviceIdentifier;
            }
        }

        protected virtual string GetDefaultNamePrefix()
        {
            return "";
        }

        public virtual string GetDeviceTypeText()
        {
            return "Oblania Device";
        }

        public void InitializeDiagnostics(bool clearValues)
        {
            // The new instance is not kept. The clearing below reaches it only through the
            // Diagnostics lookup, so it must be findable in Location.Diagnostics under this
            // device's Id.
            if (Diagnostics == null) // ReSharper disable once ObjectCreationAsStatement
				new Diagnostics(Location, this);
            // Clearing resets the neighbor table, both descriptions and the alert, but keeps the
            // entry itself.
            if (clearValues)
            {
                Diagnostics.NeighborTable = "";
                Diagnostics.Alert = Controller.Controller.DiagAlerts.None;
                Diagnostics.LongDescription = "";
                Diagnostics.ShortDescription = "";
            }
        }

        /// <summary>
        /// Subclasses call this first and then remove their own related objects, as
        /// DistributedController does.
        /// </summary>
        public virtual void Deprovision()
        {
            // The matching groupings are copied to an array first, so the loop is unaffected if
            // Delete changes Location.Groupings.
            foreach (Grouping g in Location.Groupings.Where(af => af.MemberId == Id).ToArray())
            {
                g.Delete();
            }
            Status = DeviceStatus.Deprovisioned;
            IsProvisioned = false;
        }

        /// <summary>
        /// Hides the base member instead of overriding it, so a reference typed as TemplatedItem
        /// uses TemplatedItem's own member. Through Device or a subclass, it returns the most
        /// derived override's Identifier.
        /// </summary>
        public new virtual string GetIdentifier => Identifier;
    }
}
