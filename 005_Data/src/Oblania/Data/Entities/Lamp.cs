using Oblania.Controller;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblania.Data.Entities
{
    using Version = System.Version;

    /// <summary>
    /// Base entity type representing some form of light in the system
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class Lamp : Device, ILocatable
    {
        private const string VERSION = "1.0.26";

        public const string Identifier = "Lamp";

        #region Fields
        private bool _calculatedAllGroups;
        private HashSet<Group> _allGroups;

        // API Fields
        private int _channel;
        private LampType _type;
        private string _chipVersion;
        private bool _emergencyLamp;
        private bool _restoreState;
        private TriacType _triacMode;
        private Guid _satelliteId;
        private IEnumerable<Emitter> _emitters;
        private IList<LampLog> _logs;
        #endregion
        #region JSON API Properties
        /// <summary>
        /// The channel in which the lamp is associated
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel")]
        public virtual int Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// The type property associates a particular type of lamp with a specific chip/nonce key used to control
        /// that type of lamp.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lamp_type")]
        public virtual LampType LampType
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The version number of the firmware running on the chip.
        /// A parseable version takes the form: 2.0.0+6900 (the last, numeric section is optional).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("chip_version")]
        public virtual string ChipFirmwareVersion
        {
            get { return _chipVersion; }
            set { _chipVersion = value; }
        }

        /// <summary>
        /// True if this device is running a firmware version greater than or equal to 2.0.0 and less than 3.0.0
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual bool IsV100 { get { return GetChipVersion() >= new Version(2, 0, 0) && GetChipVersion() < new Version(3, 0, 0); } }

        /// <summary>
        /// True if this device is running a firmware version greater than or equal to 3.0.0
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual bool IsV200 { get { return GetChipVersion() >= new Version(3, 0, 0); } }

        /// <summary>
        /// Defines lamp behavior while it loses internet connection
        /// If EM is set to true, the Satellite drops into its EM brightness (could be 0% - Off).
        /// If EM is set to false, the lamp just halts while it is unable to communicate with the controller.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("emergency_lamp")]
        public virtual bool EmergencyLamp
        {
            get { return _emergencyLamp; }
            set { _emergencyLamp = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string EmMode { get { return DisplayEmMode(this.EmergencyLamp); } }

        /// <summary>
        /// Defines whether a lamp should normally restore its state upon being power cycled or
        /// obey it's Default Power-On brightness completely - the default is false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("restore_state")]
        public virtual bool RestoreState
        {
            get { return _restoreState; }
            set { _restoreState = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string RestoreStateMode { get { return DisplayRestoreStateMode(this.RestoreState); } }

        /// <summary>
        /// Specifies the lamp's dimmer type, typically only used for manual configuration in case its installation
        /// environment does not properly support auto-detection.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("triac_mode")]
        public TriacType TriacSetting
        {
            get { return _triacMode; }
            set { _triacMode = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string TriacMode { get { return DisplayTriacMode(this.TriacSetting); } }

        /// <summary>
        /// Reference to the alias used to control lamps connected to a satellite.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Satellite Satellite
        {
            get
            {
                // Stays null when there is no Location or the location has no satellite under
                // SatelliteId, so callers have to handle a null result.
                Satellite satellite = null;
                if (Location != null)
                {
                    Location.SatellitesById.TryGetValue(SatelliteId, out satellite);
                }
                return satellite;
            }
            // Assigning null clears the link by storing Guid.Empty rather than leaving the
            // previous id behind.
            set { SatelliteId = value != null ? value.Id : Guid.Empty; }
        }
        /// <summary>
        /// The ID of the satellite that the lamp uses to operate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("satellite_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public virtual Guid SatelliteId
        {
            get { return _satelliteId; }
            set { _satelliteId = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public virtual IEnumerable<Emitter> LegacyEmitters
        {
            get { return _emitters;  }
            set { _emitters = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public virtual IEnumerable<Emitter> Emitters
        {
            // Emitters are not held by the lamp; they are found by scanning the location's
            // emitters for a matching LampId, so every read is a fresh query and the set is empty
            // when there is no Location.
            get { return this.Location == null ? new HashSet<Emitter>() : this.Location.Emitters.Where(rt => rt.LampId == this.Id); }
            // Only LampId on each emitter changes. Clearing first detaches the emitters that
            // currently point here, then the new ones are pointed at this lamp.
            set { ClearEmitters(); AddEmitters(value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public virtual IList<LampLog> Logs
        {
            get { return _logs; }
            set { _logs = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public override Network Network
        {
            // For a satellite-type lamp the network comes from the satellite it hangs off. This
            // is null if Satellite resolves to null, because ParentZigBeeDevice is then null too.
            get { var parent = ParentZigBeeDevice; return ReferenceEquals(parent, this) ? base.Network : (parent != null ? parent.Network : null); }
            set { NetworkId = value != null ? value.Id : Guid.Empty; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public override Device ParentZigBeeDevice
        {
            // A satellite-type lamp or a linear on a satellite's port has no radio of its own, so the
            // satellite stands in as its parent device. Every other type is its own parent.
            get { return this.LampType == LampType.Satellite || this.LampType == LampType.Linear ? Satellite : this; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public override ISet<MasterGroup> AllMasterGroups
        {
            get
            {
                var allEmitterGroups = AllEmitterGroups;
                var allMasterGroups = new HashSet<MasterGroup>(allEmitterGroups.SelectMany(x => x.MasterGroups));
                return allMasterGroups;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public override ISet<Group> AllEmitterGroups
        {
            get
            {
                // The group set is computed once and then reused. After emitters or their groups
                // change, ClearCache must be called or this keeps returning the old set.
                if (!_calculatedAllGroups)
                {
                    _allGroups = new HashSet<Group>(this.Emitters.SelectMany(x => x.Groups));
                    _calculatedAllGroups = true;
                }
                return _allGroups;
            }
        }

        #endregion

        [Newtonsoft.Json.JsonConstructor]
        public Lamp()
        {
            Logs = new List<LampLog>();
            DeviceType = Controller.Controller.DeviceTypes.Emitter;
        }

        public Lamp(Location location)
        {
            Status = DeviceStatus.Discovered;
            Logs = new List<LampLog>();
            DeviceType = Controller.Controller.DeviceTypes.Emitter;
            location.AddAssociation(this);

        }


        #region Accessors
        public override string GetIdentifier
        {
            get { return Lamp.Identifier; }
        }
        public void AddEmitter(Emitter e)
        {
            e.LampId = this.Id;
        }

        public void AddEmitters(IEnumerable<Emitter> emitters)
        {
            foreach (var e in emitters)
                AddEmitter(e);
        }

        public void RemoveEmitter(Emitter e)
        {
            e.LampId = Guid.Empty;
        }

        public void RemoveEmitters(IEnumerable<Emitter> emitters)
        {
            foreach (var e in emitters)
                RemoveEmitter(e);
        }

        public void ClearEmitters()
        {
            // ToList takes a snapshot of the query first, because RemoveEmitter changes the LampId
            // that the Emitters query filters on.
            RemoveEmitters(Emitters.ToList());
        }

        public void ClearCache()
        {
            // Only the flag is reset. The old set stays in place until AllEmitterGroups next
            // rebuilds it.
            _calculatedAllGroups = false;
        }
        #endregion

        #region OverriddenMethods
        public override void SetDefaultName(string deviceIdentifier)
        {
            if (LampType == LampType.Satellite)
            {
                // This needs a satellite to resolve, otherwise Satellite.Name throws. The
                // satellite is expected to be in Location.Satellites before naming.
                Name = GetDefaultNamePrefix() + Channel + " on N3 - " + Satellite.Name;
            } else
            {
                base.SetDefaultName(deviceIdentifier);
            }
        }

        #endregion

        #region OtherStuff

        public static string DisplayTriacMode(TriacType setting)
        {
            switch (setting)
            {
                case TriacType.NotSupported:
                    return "Not Supported";
                case TriacType.AutoDetect:
                    return "Auto Detect";
                case TriacType.NoDimmer:
                    return "No Dimmer";
                case TriacType.ForwardPhase:
                    return "Forward Phase";
                case TriacType.ReversePhase:
                    return "Reverse Phase";
                default:
                    return "Unknown";
            }
        }

        public static string DisplayEmMode(bool setting)
        {
            return setting ? "Enabled" : "Disabled";
        }

        public static string DisplayRestoreStateMode(bool setting)
        {
            return setting ? "Enabled" : "Disabled";
        }
        #endregion


        #region Overriden Method
        protected override string GetDefaultNamePrefix()
        {
            if (LampType == LampType.S38)
            {
                return "S38 - ";
            } else if (LampType == LampType.G2)
            {
                return "G2 - ";
            } else if (LampType == LampType.D3)
            {
                return "D3 - ";
            } else
            {
                return base.GetDefaultNamePrefix();
            }
        }

        public override string GetDeviceTypeText()
        {
            if (SerialNumber == null)
            {
                return base.GetDeviceTypeText();
            }
            else if (SerialNumber.StartsWith("KK") || SerialNumber.StartsWith("KL") || SerialNumber.StartsWith("CK") || SerialNumber.StartsWith("AA"))
            {
                return "A20 Lamp";
            }
            else if (SerialNumber.StartsWith("KU") || SerialNumber.StartsWith("KV") || SerialNumber.StartsWith("EK") || SerialNumber.StartsWith("AD") || SerialNumber.StartsWith("AE"))
            {
                return "D3 Downlight";
            }
            else if (SerialNumber.StartsWith("KA") || SerialNumber.StartsWith("KF") || SerialNumber.StartsWith("KQ") || SerialNumber.StartsWith("AC"))
            {
                return "S38 Lamp";
            }
            else if (SerialNumber.StartsWith("KR") || SerialNumber.StartsWith("KW") || SerialNumber.StartsWith("AB"))
            {
                return "S30 Lamp";
            }
            else if (SerialNumber.StartsWith("KJ") || SerialNumber.StartsWith("BK"))
            {
                return "Repeater";
            }
            else
            {
                return base.GetDeviceTypeText();
            }
        }

        public override void Recreate()
        {
            // Emitters are re-pointed before the Id changes, because the Emitters query matches on
            // the current Id. If the Id were changed first, the query would find nothing.
            Guid newId = GuidComb.Gen();

            // update the fields of emitters
            foreach (var emitter in Emitters.ToList())
            {
                emitter.LampId = newId;
            }

            this.Id = newId;
            this.createdAt = ServerTime.Now;
            this.updatedAt = ServerTime.Now;
        }

        #endregion

        #region Version Methods
        /// <summary>
        /// Returns a multi-line String stating this Lamp's identifying properties, for testing
        /// purposes.
        /// </summary>
        public string ToDebugString()
        {
            return "\nLamp:            " + Name
                   + "\nSerial number:   " + SerialNumber
                   + "\nLogical address: " + LogicalAddress
                   + "\nLamp type:       " + LampType
                   + "\nStatus:          " + Status;
        }

        /// <summary>
        /// Creates a CLR System.Version
        /// </summary>
        /// <returns>System.Version</returns>
        public Version GetChipVersion()
        {
            int major, minor, build;
            Version version;
            try
            {
                // "2.0.0+6900" gives 2.0.0, because the part after '+' is dropped. A null, short
                // or non-numeric string lands in the catch and yields 0.0.0, so IsV100 and IsV200
                // are both false.
                major = Int32.Parse(ChipFirmwareVersion.Split('.')[0]);
                minor = Int32.Parse(ChipFirmwareVersion.Split('.')[1]);
                build = Int32.Parse(ChipFirmwareVersion.Split('.')[2].Split('+')[0]);
                version = new Version(major, minor, build);
            }
            catch (Exception)
            {
                version = new Version(0, 0, 0);
            }
            return version;
        }

        /// <summary>
        /// Creates a CLR System.Version
        /// </summary>
        /// <returns>System.Version</returns>
        public Version GetComVersion()
        {
            int major, minor, build;
            Version version;
            try
            {
                // This is parsed the same way as GetChipVersion but reads EmberVersion. Bad input
                // gives 0.0.0.
                major = Int32.Parse(EmberVersion.Split('.')[0]);
                minor = Int32.Parse(EmberVersion.Split('.')[1]);
                build = Int32.Parse(EmberVersion.Split('.')[2].Split('+')[0]);
                version = new Version(major, minor, build);
            }
            catch (Exception)
            {
                version = new Version(0, 0, 0);
            }
            return version;
        }

        #endregion

        public override void Deprovision()
        {
            // Groups are detached while the emitters still point at this lamp, because
            // base.Deprovision may change state that the Emitters and group lookups depend on.
            RemoveEmittersFromGroups();
            base.Deprovision();
        }

        /// <summary>
        /// Get two sets of emitters associated with the given lamp: photosensor controlled and non-photosensor controlled.
        /// Returns: Tuple<nonPhotosensor, photosensor>
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public Tuple<HashSet<Emitter>, HashSet<Emitter>> GetPhotosensorControlledEmitters(Group group)
        {
            HashSet<Emitter> photosensorIntensityControlledSet, nonPhotosensorIntensityControlledSet;
            photosensorIntensityControlledSet = new HashSet<Emitter>();
            nonPhotosensorIntensityControlledSet = new HashSet<Emitter>();
            // Only emitters of this lamp that belong to the given group are looked at. If none do,
            // both sets come back empty, not null.
            foreach (var em in Emitters.Where(g => g.Groups.Contains(group)))
            {
                // The group's members are split here into emitters with and without photosensor intensity control.
                if (em.HasPhotosensorIntensityControl)
                {
                    photosensorIntensityControlledSet.Add(em);
                }
                else
                {
                    nonPhotosensorIntensityControlledSet.Add(em);
                }
            }
            // The non-photosensor set comes first (Item1) and the photosensor set second (Item2),
            // which is the reverse of the local declaration order.
            return new Tuple<HashSet<Emitter>, HashSet<Emitter>>(nonPhotosensorIntensityControlledSet, photosensorIntensityControlledSet);
        }

        private void RemoveEmittersFromGroups()
        {
            // ToList fixes the group list before any group is altered, so changing group
            // membership cannot disturb the enumeration.
            var groups = AllEmitterGroups.ToList();
            foreach (var group in groups)
            {
                group.RemoveEmitters(Emitters);
            }
        }


    }

}
