using System;
using System.Linq;
using System.Collections.Generic;
using Oblania.Controller;
using Oblania.Types;
using Newtonsoft.Json;
using static EnumCodec;

namespace Oblania.Data.Entities
{
    using Version = System.Version;

    /// <summary>
    /// A Satellite is a device that can control and provide power to a specific number of linear devices.
    /// Its also the most complex device type as Satellites are the devices to support multiple features 
    /// (DMX, Analog IO, Light Replication) in the same device.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Satellite : Device, ILocatable, IImxDevice
    {

        /// <summary>
        /// Unique identifier that represents Satellite devices in device API responses.
        /// </summary>
        public const string Identifier = "Satellite";

        /// <summary>
        /// The default imx version for satellites;
        /// </summary>
        private const string DEFAULT_IMX = "1.1.0+0";

        /// <summary>
        /// Flag stating whether the cached Emitter Groups are valid,
        /// or otherwise should be recomputed from Lamps.
        /// </summary>
        bool _isAllEmitterGroupsCached = false;

        /// <summary>
        /// Flag stating whether the cached Lamps are valid,
        /// or otherwise should be recomputed from Location.
        /// </summary>
        bool _isLampsCached = false;

        /// <summary>
        /// Flag stating whether the cached user Groups are valid,
        /// or otherwise should be recomputed from Lamps and DMX Fixtures
        /// </summary>
        bool _isAllUserGroupsCached = false;

        HashSet<Group> _emitterGroupCache = null;
        /// <summary>
        /// Cache of Lamps to avoid filtering the Location's Lamps by this Satellite's
        /// Id each time.  Null when the cache is invalid.
        /// </summary>
        HashSet<Lamp> _lampCache = null;

        /// <summary>
        /// Cache of user-created Groups to avoid filtering the Location's Groups each time
        /// </summary>
        HashSet<Group> _userGroupCache = null;

        private string _imxVersion;
        private string _controllerHwVersion;
        private IEnumerable<AnalogIoConfiguration> _analogIoConfigs;
        private IEnumerable<DmxTrigger> _dmxTriggers;
        private IEnumerable<DmxOutFixture> _dmxOutLamps;
        private MasterGroup _dmxInputMasterGroup;
        private Guid _dmxInputMasterGroupId;
        private MasterGroup _analogInputMasterGroup;
        private Guid _analogInputMasterGroupId;
        private int _numLinearsOnNetwork;

        /// <summary>
        /// Get the version of imx code.
        /// </summary>
        [JsonProperty("imx_version")]
        public virtual string ImxVersion
        {
            get { return _imxVersion; }
            set { _imxVersion = value; }
        }

        /// <summary>
        /// Get the part number of the Satellite hardware.
        /// </summary>
        [JsonProperty("controller_hw_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string ControllerHwVersion
        {
            get { return _controllerHwVersion; }
            set { _controllerHwVersion = value; }
        }

        /// <summary>
        /// Legacy access to this satellite's Analog IO configuration children.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<AnalogIoConfiguration> LegacyAnalogIoConfigurations
        {
            get { return _analogIoConfigs; }
            set { _analogIoConfigs = value; }
        }

        /// <summary>
        /// Set/Get this Satellite's Analog IO configurations, based on the filter of this Satellite and
        /// parent location in the underlying database.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<AnalogIoConfiguration> AnalogIoConfigurations
        {
            get
            {
                // A satellite not attached to a Location has no configurations and yields an empty
                // set rather than null.
                if (Location == null)
                    return new HashSet<AnalogIoConfiguration>();
                else
                    return Location.AnalogIoConfigurations.Where(re => re.SatelliteId == Id);
            }
            // The setter deletes every existing configuration, together with the analog input
            // master group, before re-pointing the given ones to this satellite.
            set
            {
                ClearAnalogIoConfigurations();
                AddAnalogIoConfigurations(value);
            }
        }

        /// <summary>
        /// Set/Get this Satellite's Lamps, based on the filter of this Satellite and
        /// parent location in the underlying database.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<Lamp> Lamps
        {
            get
            {
                // Lamps are filtered from the Location once and then served from _lampCache until
                // ClearCache or the Lamps setter resets the flag. With no Location, an empty set
                // is cached.
                if (_isLampsCached == false)
                {
                    _lampCache = Location == null ?
                            new HashSet<Lamp>() :
                            new HashSet<Lamp>(Location.Lamps.Where(rf => rf.SatelliteId == Id));

                    _isLampsCached = true;
                }

                return _lampCache;
            }
            set
            {
                ClearLamps();
                // The cache is invalidated between clearing and adding. The next read then
                // re-filters the Location and sees both the removed and the newly added lamps.
                _isLampsCached = false;
                AddLamps(value);
            }
        }

        /// <summary>
        /// Legacy access to this Satellite's DMX trigger configuration children
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<DmxTrigger> LegacyDmxTriggers
        {
            get { return _dmxTriggers; }
            set { _dmxTriggers = value; }
        }

        /// <summary>
        /// Get the DmxTriggers associated by Satellite and Location, instead of straight from the DB.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<DmxTrigger> DMXTriggers
        {
            get 
            {
                if (Location == null)
                    return new HashSet<DmxTrigger>();
                else
                    return Location.DmxTriggers.Where(rg => rg.SatelliteId == Id);
            }
            set
            {
                // Clearing triggers also clears the DMX input master group. Assigning this
                // property therefore drops that group even when new triggers follow.
                ClearDmxTriggers();
                AddDmxTriggers(value);
            }
        }

        /// <summary>
        /// Whether this satellite sends DMX over the given wireless network: it sits on that network
        /// and has DMX input triggers whose content it relays to the network's lamps.
        /// </summary>
        public bool isWirelessDMXMode(Network network)
        {
            return network != null && NetworkId == network.Id && DMXTriggers.Any();
        }

        /// <summary>
        /// Legacy access to this Satellite's DMX out lamps/DmxOutFixture configs
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<DmxOutFixture> LegacyDmxOutFixtures
        {
            get { return _dmxOutLamps; }
            set { _dmxOutLamps = value; }
        }

        /// <summary>
        /// Get the DmxOutFixtures associated by Satellite and Location, instead of straight from the DB.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<DmxOutFixture> DMXOutFixtures
        {
            get
            {
                if (Location == null)
                    return new HashSet<DmxOutFixture>();
                else
                    return Location.DmxOutFixtures.Where(rh => rh.SatelliteId == Id);
            }
            set
            {
                ClearDmxOutFixtures();
                AddDmxOutFixtures(value);
            }
        }

        /// <summary>
        /// Legacy access to this satellite's dmx input master group, based on 
        /// relational access.
        /// </summary>
        [JsonIgnore]
        public virtual MasterGroup LegacyDmxInputMasterGroup
        {
            get { return _dmxInputMasterGroup; }
            set { _dmxInputMasterGroup = value; }
        }

        /// <summary>
        /// Set/Get this Satellites's master group, based on the filter of this Satellite and
        /// parent location in the underlying database.  
        /// Changes in DmxInput must trigger this call for the underlying Id field to be set
        /// properly.
        /// </summary>
        [JsonIgnore]
        public virtual MasterGroup DMXInputMasterGroup
        {
            get 
            {
                if (Location == null)
                {
                    // With no Location there is nothing to look the id up in, so this returns
                    // null.
                    return null;
                }
                else
                {
                    return Location.MasterGroups
                        .Where(ri => ri.Id == DMXInputMasterGroupId)
                        .FirstOrDefault();
                }
            }
            set
            {
                // A null value maps to Guid.Empty. The getter then finds no master group unless
                // one in the Location has an empty id.
                DMXInputMasterGroupId = value != null ? (Guid)value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// Relational access to the actual master group set on Dmx Input master group.
        /// Must be set via API before the satellite should be considered provisionend.
        /// </summary>
        [JsonProperty("dmx_input_master_group_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid DMXInputMasterGroupId
        {
            get { return _dmxInputMasterGroupId; }
            set { _dmxInputMasterGroupId = value; }
        }

        /// <summary>
        /// Legacy access to this satellite's analog input master group, based on 
        /// relational access.
        /// </summary>
        [JsonIgnore]
        public virtual MasterGroup LegacyAnalogInputMasterGroup
        {
            get { return _analogInputMasterGroup; }
            set { _analogInputMasterGroup = value; }
        }

        /// <summary>
        /// Get/Set the Satellites's Analog Input master group, based on the filter of this Satellite and
        /// parent location in the underlying database.  
        /// Changes in AnalogInput must trigger this call for the underlying Id field to be set
        /// properly.
        /// </summary>
        [JsonIgnore]
        public virtual MasterGroup AnalogInputMasterGroup
        {
            get 
            {
                if (Location == null)
                {
                    return null;
                }
                else
                {
                    return Location.MasterGroups
                        .Where(rj => rj.Id == AnalogInputMasterGroupId)
                        .FirstOrDefault();
                }
            }
            set
            {
                // A null value maps to Guid.Empty, which clears the Analog Input group reference.
                AnalogInputMasterGroupId = value != null ? (Guid)value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// Relational access to the actual master group set on Analog Input master group.
        /// Must be set via API before the satellite should be considered provisionend.
        /// </summary>
        [JsonProperty("analog_input_master_group_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid AnalogInputMasterGroupId
        {
            get { return _analogInputMasterGroupId; }
            set { _analogInputMasterGroupId = value; }
        }

        /// <summary>
        /// Get the complete set of master groups that should be allocated for this 
        /// device on the network, regardless of device status.
        /// This combines the master groups of the DMX out fixtures, the Analog IO configurations
        /// and the emitter groups with the DMX and Analog input master groups.
        /// </summary>
        [JsonIgnore]
        public override ISet<MasterGroup> AllMasterGroups
        {
            get
            {
                // The result is a set, so a master group shared by several fixtures,
                // configurations or emitter groups appears once.
                var allMasterGroups = new HashSet<MasterGroup>();
                allMasterGroups.UnionWith(DMXOutFixtures.SelectMany(rk => rk.MasterGroups));
                allMasterGroups.UnionWith(AnalogIoConfigurations.SelectMany(rl => rl.MasterGroups));
                allMasterGroups.UnionWith(AllEmitterGroups.SelectMany(rm => rm.MasterGroups));

                // Each of these getters re-queries the Location. Both return null when the id is
                // Guid.Empty or the Location is missing.
                if (DMXInputMasterGroup != null)
                {
                    allMasterGroups.Add(DMXInputMasterGroup);
                }

                if (AnalogInputMasterGroup != null)
                {
                    allMasterGroups.Add(AnalogInputMasterGroup);
                }

                return allMasterGroups;
            }
        }

        /// <summary>
        /// Get the Satellite's complete set of Emitter groups, device user groups or user groups,
        /// regardless of the current status.
        /// </summary>
        [JsonIgnore]
        public override ISet<Group> AllEmitterGroups
        {
            get
            {
                // This is computed once from the provisioned and discovered lamps and then reused
                // until ClearCache resets the flag.
                if (_isAllEmitterGroupsCached == false)
                {
                    _emitterGroupCache = new HashSet<Group>(
                        ProvisionedLamps.SelectMany(rn => rn.AllEmitterGroups));
                        _isAllEmitterGroupsCached = true;
                }
                return _emitterGroupCache;
            }
        }

        /// <summary>
        /// Get the set of Satellite's groups that are used for automation,
        /// regardless of whether the device is provisioned or not
        /// </summary>
        [JsonIgnore]
        public ISet<Group> AllUserGroups
        {
            get
            {
                if (_isAllUserGroupsCached == false)
                {
                    // The set starts from the emitter groups of provisioned and discovered lamps,
                    // then adds the DMX out fixtures' user groups. It is cached after the first
                    // read.
                    _userGroupCache = new HashSet<Group>(
                        ProvisionedLamps.SelectMany(ro => ro.AllEmitterGroups));

                    _userGroupCache.UnionWith(DMXOutFixtures.SelectMany(rp => rp.AllUserGroups));
                    _isAllUserGroupsCached = true;
                }
                return _userGroupCache;
            }
        }

        /// <summary>
        /// Get the Satellite's Lamps that are provisioned or discovered.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Lamp> ProvisionedLamps
        {
            get
            {
                // Discovered lamps count as well as provisioned ones, so they take part in group
                // and master group allocation.
                return Lamps.Where(rq => rq.Status == DeviceStatus.Provisioned || rq.Status == DeviceStatus.Discovered);
            }
        }

        /// <summary>
        /// Get/set the number of linear devices reported on the network by the Satellite during scanning.
        /// If zero, the satellite is assumed to be a non-linear device like the touch
        /// </summary>
        [JsonIgnore]
        public int NumLinearOnNetwork
        {
            get { return _numLinearsOnNetwork; }
            set { _numLinearsOnNetwork = value; }
        }

        /// <summary>
        /// Satellite devices support external IO via DMX and AIO.
        /// </summary>
        [JsonIgnore]
        public override bool HasThirdPartyIO
        {
            get { return true; }
        }

        /// <summary>
        /// Satellite devices have a CPU that allows them to provide Light Replication services.
        /// </summary>
        [JsonIgnore]
        public override bool HasCPU
        {
            get { return true; }
        }

        /// <summary>
        /// Check the satellite's AIO configuration, indicating whether IIS transitions
        /// should be followed for this satellite and its contents.
        /// </summary>
        public bool HasAnalogInputIntensityProfiles
        {
            get 
            {
                // This returns at the first configuration flagged as an input intensity profile.
                // An empty configuration list gives false.
                foreach (AnalogIoConfiguration config in AnalogIoConfigurations)
                {
                    if (config.IsInputIntensityProfile)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Construct a new satellite so Deserializer can create new devices upon scan request.
        /// </summary>
        [JsonConstructor]
        public Satellite()
        {
            DeviceType = Controller.Controller.DeviceTypes.Satellite;
        }

        /// <summary>
        /// Add a new satellite to the specified location.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="deviceFamilyType"></param>
        public Satellite(Location location, DeviceFamilyType deviceFamilyType = DeviceFamilyType.kDeviceFamilyType_OblaniaStandAlone)
        {
            // A satellite created this way starts as Discovered and is registered with the
            // Location before its family type is set.
            Status = DeviceStatus.Discovered;
            DeviceType = Controller.Controller.DeviceTypes.Satellite;
            location.AddAssociation(this);
            DeviceFamilyType = deviceFamilyType;
        }

        /// <summary>
        /// Get the Device Type Identifier
        /// </summary>
        public override string GetIdentifier
        {
            get { return Identifier; }
        }

        /// <summary>
        /// Clear cache references for this Satellite's lamps and for the Satellite's
        /// cache of all contained Lamps.  This should be called if the Location object model changes
        /// independently of the Satellite's knowledge.
        /// </summary>
        public void ClearCache()
        {
            _isAllEmitterGroupsCached = false;
            _isLampsCached = false;
            _isAllUserGroupsCached = false;
            // This runs after _isLampsCached is reset, so ProvisionedLamps re-filters Lamps from
            // the Location before each lamp's own cache is cleared.
            foreach (Lamp lamp in ProvisionedLamps)
            {
                lamp.ClearCache();
            }
        }

        #region Association Management operations

        /// <summary>
        /// Set the lamp's satellite id to this satellite
        /// </summary>
        /// <param name="l"></param>
        public void AddLamp(Lamp l)
        {
            l.SatelliteId = Id;
        }

        /// <summary>
        /// Add multiple lamps to this satellite
        /// </summary>
        public void AddLamps(IEnumerable<Lamp> lamps)
        {
            foreach (Lamp lamp in lamps)
            {
                AddLamp(lamp);
            }
        }

        /// <summary>
        /// Unset the lamp's satellite id, letting it float in the location
        /// </summary>
        public void RemoveLamp(Lamp l)
        {
            l.SatelliteId = Guid.Empty;
        }

        /// <summary>
        /// Remove multiple lamps from this satellite's list
        /// </summary>
        public void RemoveLamps(IEnumerable<Lamp> lamps)
        {
            foreach (Lamp lamp in lamps)
            {
                RemoveLamp(lamp);
            }
        }

        /// <summary>
        /// Remove all linear from this satellite
        /// </summary>
        public void ClearLamps()
        {
            // ToList snapshots the lamps so the removal loop does not enumerate the same
            // collection it is changing.
            RemoveLamps(Lamps.ToList());
        }

        /// <summary>
        /// Set the trigger SatelliteId to this satellite
        /// </summary>
        public void AddDmxTrigger(DmxTrigger t)
        {
            t.SatelliteId = Id;
        }

        /// <summary>
        /// Add all dmxtriggers to this satellite
        /// </summary>
        public void AddDmxTriggers(IEnumerable<DmxTrigger> triggers)
        {
            foreach (DmxTrigger trigger in triggers)
            {
                AddDmxTrigger(trigger);
            }
        }

        /// <summary>
        /// Delete the trigger entirely
        /// </summary>
        public void RemoveDmxTrigger(DmxTrigger t)
        {
            t.Delete();
        }

        /// <summary>
        /// Remove the dmxtriggers from this satellite
        /// </summary>
        public void RemoveDmxTriggers(IEnumerable<DmxTrigger> triggers)
        {
            foreach (DmxTrigger trigger in triggers)
            {
                RemoveDmxTrigger(trigger);
            }
        }

        /// <summary>
        /// Remove all of the DMX Triggers from this satellite
        /// </summary>
        public void ClearDmxTriggers()
        {
            // Triggers are deleted first, then the DMX input master group is released, which may
            // remove it from the Location.
            RemoveDmxTriggers(DMXTriggers.ToList());
            DeleteDMXMasterGroup();
        }

        /// <summary>
        /// Set the config's SatelliteId field to this satellite
        /// </summary>
        public void AddAnalogIoConfiguration(AnalogIoConfiguration config)
        {
            config.SatelliteId = Id;
        }

        /// <summary>
        /// Set all configs's SatelliteId field to this satellite
        /// </summary>
        public void AddAnalogIoConfigurations(IEnumerable<AnalogIoConfiguration> configs)
        {
            foreach (AnalogIoConfiguration c in configs)
            {
                AddAnalogIoConfiguration(c);
            }
        }

        /// <summary>
        /// Delete the config from the datsbase entirely
        /// </summary>
        public void RemoveAnalogIoConfiguration(AnalogIoConfiguration config)
        {
            // The SatelliteId is cleared before Delete, so the config no longer matches this
            // satellite's filter.
            config.SatelliteId = Guid.Empty;
            config.Delete();
        }

        /// <summary>
        /// Delete multiple Analog IO configurations from the database
        /// </summary>
        public void RemoveAnalogIoConfigations(IEnumerable<AnalogIoConfiguration> configs)
        {
            foreach (AnalogIoConfiguration c in configs)
            {
                RemoveAnalogIoConfiguration(c);
            }
        }

        /// <summary>
        /// Delete all analog io configurations from the ddatabase
        /// </summary>
        public void ClearAnalogIoConfigurations()
        {
            try
            {
                // Any failure while deleting the configurations or the master group surfaces as
                // this single generic exception.
                RemoveAnalogIoConfigations(AnalogIoConfigurations.ToList());
                DeleteAnalogIOMasterGroup();
            }
            catch
            {
                throw new Exception("Could not clear Analog IO Configs for satellite");
            }
        }

        /// <summary>
        /// Switch the fixture's SatelliteId fields to this satellite
        /// </summary>
        public void AddDmxOutFixture(DmxOutFixture fixture)
        {
            fixture.SatelliteId = Id;
        }

        /// <summary>
        /// Switch the fixtures' SatelliteId fields to this satellite
        /// </summary>
        public void AddDmxOutFixtures(IEnumerable<DmxOutFixture> fixtures)
        {
            foreach (DmxOutFixture d in fixtures)
            {
                AddDmxOutFixture(d);
            }
        }

        /// <summary>
        /// Delete the fixture entirely from the database
        /// </summary>
        public void RemoveDmxOutFixture(DmxOutFixture fixture)
        {
            // The SatelliteId is cleared before Delete, so the fixture drops out of this
            // satellite's DMXOutFixtures filter.
            fixture.SatelliteId = Guid.Empty;
            fixture.Delete();
        }

        /// <summary>
        /// Delete multiple DmxOut fixtures from the database
        /// </summary>
        public void RemoveDmxOutFixtures(IEnumerable<DmxOutFixture> fixtures)
        {
            foreach (DmxOutFixture d in fixtures)
            {
                RemoveDmxOutFixture(d);
            }
        }

        /// <summary>
        /// REmove all DmxOut fixtures from the database
        /// </summary>
        public void ClearDmxOutFixtures()
        {
            // The snapshot is needed because RemoveDmxOutFixture changes the SatelliteId that the
            // deferred filter tests.
            RemoveDmxOutFixtures(DMXOutFixtures.ToList());
        }
        #endregion

        /// <summary>
        /// Convert the satellite's imx version from a string to the proper type,
        /// for use when negotiating Satellite versions as imx commands change:
        /// </summary>
        /// <returns></returns>
        public Version GetControllerVersion()
        {
            try
            {
                // ImxVersion is expected as "major.minor.hotfix+build". For example, "1.1.0+0"
                // gives Version(1, 1, 0), and the build part after '+' is dropped.
                int majorRev = int.Parse(ImxVersion.Split('.')[0]);
                int minorRev = int.Parse(ImxVersion.Split('.')[1]);
                int hotfixRev = int.Parse(ImxVersion.Split('.')[2].Split('+')[0]);

                return new Version(majorRev, minorRev, hotfixRev);
            }
            catch (Exception)
            {
                // Any parse failure returns 0.0.0 instead of throwing. This covers a null
                // ImxVersion, fewer than three dot parts, or non-numeric parts, so callers
                // comparing versions treat such a satellite as the lowest version.
                return new Version(0, 0, 0);
            }
        }

        protected override string GetDefaultNamePrefix()
        {
            return "N3 - ";
        }

        /// <summary>
        /// Recreate this object as a completely new database record, including all gateways and
        /// such under this device.
        /// </summary>
        public override void Recreate()
        {
            // The children are re-pointed to the new id before Id itself changes. The child
            // getters filter on SatelliteId == Id, so once Id is replaced they would no longer
            // find the children that still hold the old id.
            Guid id = GuidComb.Gen();
            // ToList takes a snapshot first, because each assignment changes the SatelliteId that
            // the deferred Where filter tests.
            foreach (AnalogIoConfiguration aio in AnalogIoConfigurations.ToList())
            {
                aio.SatelliteId = id;
            }

            foreach (Lamp l in Lamps.ToList())
            {
                l.SatelliteId = id;
            }

            foreach (DmxTrigger trigger in DMXTriggers.ToList())
            {
                trigger.SatelliteId = id;
            }

            foreach (DmxOutFixture fixture in DMXOutFixtures.ToList())
            {
                fixture.SatelliteId = id;
            }

            // Id is assigned only after every child has been moved to it, and the timestamps are
            // reset so the record reads as newly created.
            Id = id;
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }

        /// <summary>
        /// Deprovision this satellite, clearing out all of its assets.
        /// </summary>
        public override void Deprovision()
        {
            // Lamps are deprovisioned first, while the lamp list and group data are still intact.
            foreach (Lamp l in ProvisionedLamps)
            {
                l.Deprovision();
            }

            // ClearDmxTriggers calls DeleteDMXMasterGroup again. That second call finds no group
            // set and does nothing.
            DeleteDMXMasterGroup();
            ClearDmxTriggers();
            ClearAnalogIoConfigurations();
            // Fixtures are deleted without clearing their SatelliteId, unlike RemoveDmxOutFixture.
            foreach (DmxOutFixture fixture in DMXOutFixtures.ToList())
            {
                fixture.Delete();
            }

            // The base deprovision runs last, after all child records have been handled.
            base.Deprovision();
        }

        /// <summary>
        /// Get the text reported for the device type string.
        /// </summary>
        public override string GetDeviceTypeText()
        {
            // The count is the scanned NumLinearOnNetwork while unprovisioned, and the provisioned
            // or discovered lamp count once provisioned. For example, an unprovisioned unit with
            // NumLinearOnNetwork 4 reports "N3 Satellite with 4 Linear".
            if ((NumLinearOnNetwork > 0 && IsProvisioned == false) || (ProvisionedLamps.Count() > 0 && IsProvisioned == true))
            {
                var numLinears = (IsProvisioned == true) ? ProvisionedLamps.Count() : NumLinearOnNetwork;
                return "N3 " + Identifier + " with " + numLinears + " Linear";
            }
            else
            {
                // This is returned when the relevant count is zero, for example an unprovisioned
                // unit whose scan reported no linears.
                return "N3 Satellite";
            }
        }

        /// <summary>
        /// Unset this satellite's DMX input master group. 
        /// Remove it from the location entirely if no provisioned satellites are using it.
        /// </summary>
        public void DeleteDMXMasterGroup()
        {
            // The current group is captured before the id is cleared. Because this satellite's id
            // is now Guid.Empty, the usage check below cannot match this satellite itself.
            var currentDmxInputMasterGroup = DMXInputMasterGroup;
            DMXInputMasterGroup = null;
            // The group is removed from the Location only when no other provisioned satellite in
            // the Location still uses it as its DMX input group. If no group was set, nothing
            // happens.
            if (currentDmxInputMasterGroup != null
                && Location.Satellites
                    .Where(rr => rr.IsProvisioned
                        && rr.DMXInputMasterGroup == currentDmxInputMasterGroup).Any() == false)
            {
                Location.RemoveAssociation<MasterGroup>(currentDmxInputMasterGroup);
            }
        }

        /// <summary>
        /// Unset this satellite's Analog input master group. 
        /// Remove it from the location entirely if no provisioned satellites are using it.
        /// </summary>
        public void DeleteAnalogIOMasterGroup()
        {
            // This follows the same order as DeleteDMXMasterGroup. The captured group is dropped
            // from the Location only when no provisioned satellite still references it.
            var currentAnalogInputMasterGroup = AnalogInputMasterGroup;
            AnalogInputMasterGroup = null;
            if (currentAnalogInputMasterGroup != null
                && Location.Satellites
                    .Where(rs => rs.IsProvisioned
                        && rs.AnalogInputMasterGroup == currentAnalogInputMasterGroup).Any() == false)
            {
                Location.RemoveAssociation<MasterGroup>(currentAnalogInputMasterGroup);
            }
        }

        /// <summary>
        /// Check whether any of this Satellite's DMX triggers target content that
        /// involves the given network.
        /// </summary>
        internal bool HasDmxTriggerTargetsOnNetwork(Network network)
        {
            // This returns true as soon as any trigger's target touches the given network, and
            // false when there are no triggers.
            foreach (DmxTrigger trigger in DMXTriggers)
            {
                if (trigger.Target is Group)
                {
                    Group group = trigger.Target as Group;
                    foreach (Emitter emitter in group.DescendantEmitters)
                    {
                        // A target lamp with no network is treated as an error rather than
                        // skipped.
                        if (emitter.Lamp.Network == null)
                        {
                            throw new NullReferenceException("Lamp does not have a network");
                        }

                        // When this satellite is on the network, targets reached through another
                        // device, bulbs, downlights and other satellites' linears count. This
                        // satellite's own linears on the same parent do not count.
                        if (NetworkId == network.Id)
                        {
                            if (emitter.ParentZigBeeDevice.NetworkId != network.Id)
                            {
                                return true;
                            }

                            if (emitter.Lamp.LampType == LampType.Bulb || emitter.Lamp.LampType == LampType.Downlight)
                            {
                                return true;
                            }

                            if (emitter.Lamp.LampType == LampType.Linear && !emitter.Lamp.Satellite.Equals(this))
                            {
                                return true;
                            }
                        }
                        else if (emitter.Lamp.ParentZigBeeDevice.NetworkId == network.Id)
                        {
                            return true;
                        }
                    }

                    List<ContentTarget> outputs = group.DescendantThirdPartyOutputs;
                    foreach (AnalogIoConfiguration config in outputs.OfType<AnalogIoConfiguration>())
                    {
                        // A third-party output counts if either its owner or this satellite is on
                        // the given network.
                        if (config.Satellite.Network.Equals(network) || Network.Equals(network))
                        {
                            return true;
                        }
                    }

                    foreach (DmxOutFixture fixture in outputs.OfType<DmxOutFixture>())
                    {
                        if (fixture.Satellite.Network.Equals(network) || Network.Equals(network))
                        {
                            return true;
                        }
                    }

                    foreach (Dimmer dimmer in outputs.OfType<Dimmer>())
                    {
                        if (dimmer.Device.Network.Equals(network) || Network.Equals(network))
                        {
                            return true;
                        }
                    }
                }
                else if (trigger.Target is AnalogIoConfiguration)
                {
                    AnalogIoConfiguration config = trigger.Target as AnalogIoConfiguration;
                    Satellite satellite = config.Satellite;
                    // A configuration on this same satellite never counts. A configuration on
                    // another satellite counts when either satellite is on the network.
                    if (satellite != this && (satellite.Network.Equals(network) || Network.Equals(network)))
                    {
                        return true;
                    }
                }
                else if (trigger.Target is Dimmer)
                {
                    Dimmer dimmer = trigger.Target as Dimmer;
                    Device device = dimmer.Device;
                    // A dimmer belonging to this device never counts. Otherwise it counts when its
                    // device or this satellite is on the network.
                    if (device != this && (device.Network.Equals(network) || Network.Equals(network)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
