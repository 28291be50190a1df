/*
 * Holds the settings for one block of analog I/O ports on a satellite and serializes them to and
 * from JSON. The settings include direction, hardware mode, profile, port range, timing and
 * intensity values. Related objects are stored only as Guid ids and looked up on each read in the
 * owning Location's collections, so they come back empty or null when Location is null. Target
 * groups live in GroupConfigs with a low and high trim in whole percent, and triggers point back
 * here through their own AnalogIoConfigurationId. Delete and Recreate walk those links to remove
 * or repoint every dependent object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Mapping;
using Oblania.Controller.Network;
using Oblania.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.oblania.API;
using System.ComponentModel;
using Oblania.Data.Entities.Interfaces;
using Oblania.Data.Entities;

using Oblania.Controller.Controller;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Acts as a content target with its own settings, and as a member of groups, looked up through
    /// Location.Groupings by Identifier and Id.
    /// </summary>
    public class AnalogIoConfiguration : ContentTarget, ISyncable, IGroupMember
    {
        /// <summary>
        /// Serves as the default Name in both constructors, as GetIdentifier, and as the MemberType
        /// that DirectParentGroups matches in Location.Groupings.
        /// </summary>
        public const string Identifier = "AnalogIOConfiguration";

        /// <summary>
        /// Used instead of the live Groupings query while _isDirectParentGroupsCached is true.
        /// Clearing resets only the flag, so this reference stays but is ignored.
        /// </summary>
        private IEnumerable<Group> _directParentGroupsCache;
        private bool _isDirectParentGroupsCached = false;

        // Serialized properties here

        [JsonProperty("io_direction")]
        public virtual eIoDirection IoDirection { get; set; }

        [JsonProperty("aio_hardware_configuration")]
        public virtual eAioHardwareConfiguration AIOHardwareConfiguration { get; set; }

        [JsonProperty("profile", NullValueHandling = NullValueHandling.Ignore)]
        public virtual AnalogProfile AnalogProfile { get; set; }

        [JsonProperty("first_port_number", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint FirstPortNumber { get; set; }

        [JsonProperty("number_of_ports", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint NumberOfPorts { get; set; }

        [JsonProperty("wait_time_sec", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint WaitTimeSec { get; set; }

        [JsonProperty("sink_or_source_mode", NullValueHandling = NullValueHandling.Ignore)]
        public virtual eSinkOrSourceMode SinkOrSourceMode { get; set; }

        [JsonProperty("open_or_closed_mode", NullValueHandling = NullValueHandling.Ignore)]
        public virtual eOpenOrClosedMode OpenOrClosedMode { get; set; }        

        [JsonProperty("foot_candles", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint FootCandles { get; set; }

        [JsonProperty("brightness_override_enable")]
        public virtual bool BrightnessOverrideEnable { get; set; }

        [JsonProperty("always_apply_enable")]
        public virtual bool AlwaysApplyEnable { get; set; }

        [JsonProperty("on_fade_time")]
        public uint OnFadeTime { get; set; }

        [JsonProperty("off_fade_time")]
        public uint OffFadeTime { get; set; }

        [JsonProperty("ganged_output_off_voltage")]
        public double GangedOutputOffVoltage { get; set; }

        [JsonProperty("ganged_output_on_voltage")]
        public double GangedOutputOnVoltage { get; set; }

        [JsonProperty("selected_keypad_button_num")]
        public int SelectedKeypadButtonNum { get; set; }

        [JsonProperty("occsensor_on_intensity")]
        public ushort OccOnIntensity { get; set; }

        /// <summary>
        /// With DefaultValueHandling.Include the value is written to JSON even when it equals the
        /// declared default of 100. The attribute does not assign 100 to the property itself.
        /// </summary>
        [JsonProperty("on_intensity", DefaultValueHandling = DefaultValueHandling.Include)]
        [DefaultValue(100)]
        public double OnIntensity { get; set; }

        [JsonProperty("off_intensity")]
        public double OffIntensity { get; set; }

        /// <summary>
        /// Get the list of port numbers used by this config
        /// </summary>
        [JsonIgnore]
        public List<int> UsedPortNumbers
        {
            get
            {
                // Builds consecutive port numbers from FirstPortNumber. For example,
                // FirstPortNumber 5 with NumberOfPorts 3 gives [5, 6, 7]. NumberOfPorts 0 gives an
                // empty list.
                var range = new List<int>();
                // The long counter is compared against the uint count without wrapping, and each
                // sum is cast to int.
                for (long i = 0; i < NumberOfPorts; i++)
                {
                    range.Add((int)(FirstPortNumber + i));
                }

                return range;
            }
        }

        [JsonIgnore]
        public virtual Satellite Satellite
        {
            get
            {
                // TryGetValue leaves sat null when SatelliteId is not in the location's
                // dictionary, for example Guid.Empty after the setter received null.
                Satellite sat = null;
                if (Location != null)
                {
                    Location.SatellitesById.TryGetValue(SatelliteId, out sat);
                }
                return sat;
            }

            set
            {
                // Only the id is stored. The Satellite object is looked up again on every get.
                SatelliteId = value != null ? value.Id : Guid.Empty;

            }
        }

        [JsonProperty("satellite_id")]
        public virtual Guid SatelliteId { get; set; }

        /// <summary>
        /// This allows us to still load legacy triggers into the system, which we will then serialize and recreate as a new list of triggers.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<AnalogIoTrigger> LegacyTriggers { get; set; }

        [JsonIgnore]
        public virtual IEnumerable<AnalogIoTrigger> Triggers
        {
            get
            {
                // Without a Location there is no trigger list to filter, so a new empty set is
                // returned.
                if (Location == null)
                {
                    return new HashSet<AnalogIoTrigger>();
                }

                // This is a lazy query, re-run on each enumeration. Callers that delete or relink
                // triggers while iterating take a ToList snapshot first.
                return Location.AnalogIoTriggers.Where((trigger) => trigger.AnalogIoConfigurationId == Id);
            }
            set
            {
                // Existing triggers are deleted through ClearTriggers before the new ones are
                // linked by id. A new trigger appears in the getter only if it is also in
                // Location.AnalogIoTriggers.
                ClearTriggers();
                foreach (var trigger in value)
                {
                    trigger.AnalogIoConfigurationId = Id;
                }
            }
        }

        /// <summary>
        /// This allows us to still load legacy groups into the system, which we will then serialize and recreate as a new list of group ids.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<Group> LegacyGroups { get; set; }

        [JsonIgnore]
        public virtual IEnumerable<ContentTarget> Targets
        {
            get
            {
                // A null or empty GroupConfigs is treated the same as having no targets.
                if (Location == null || GroupConfigs == null || GroupConfigs.Count == 0)
                {
                    return new HashSet<ContentTarget>();
                }

                // Keeps Location.ContentTargets order. Configured group ids that match no content
                // target are silently skipped.
                return Location.ContentTargets.Where((target) => GroupConfigs.Select((config) => config.GroupId).Contains(target.Id));
            }
            set
            {
                // Replacing the set drops every existing trim. Each target in value then gets a
                // fresh config with LowTrim 0 and HighTrim 100.
                GroupConfigs = new HashSet<AnalogIOGroupConfiguration>();
                AddContentTargets(value);
            }
        }

        public virtual IEnumerable<ContentTarget> AllDescendantTargets
        {
            get
            {
                // The HashSet removes duplicates when a target is reachable both directly and
                // through a group.
                var groups = new HashSet<ContentTarget>();
                groups.UnionWith(Targets);

                // ToArray snapshots the direct groups so the set can grow inside the loop. Only
                // those direct groups are expanded here, through their Descendants and
                // DescendantThirdPartyOutputs.
                foreach (var group in groups.OfType<Group>().ToArray())
                {
                    groups.UnionWith(group.Descendants);
                    groups.UnionWith(group.DescendantThirdPartyOutputs);
                }

                return groups;
            }
        }

        /// <summary>
        /// This property is write-only, so it is read from JSON but never written. It relies on
        /// GroupConfigs already being non-null, which both constructors ensure.
        /// </summary>
        [JsonProperty("group_ids")]
        public HashSet<Guid> GroupIds
        {
            set
            {
                foreach (var g in value)
                {
                    // Ids that already have a config keep their trims. Only new ids get the 0–100
                    // default.
                    if(GroupConfigs.Where((config) => config.GroupId == g).Any() == false)
                    {
                        GroupConfigs.Add(new AnalogIOGroupConfiguration {
                            GroupId = g, HighTrim = 100, LowTrim = 0
                        });
                    }
                }
            }
        }

        [JsonProperty("group_configs")]
        public HashSet<AnalogIOGroupConfiguration> GroupConfigs { get; set; }

        public void RecreateGroupConfig(Guid oldId, Guid newId)
        {
            // First throws InvalidOperationException when no config has oldId. The trims are
            // copied, so oldId with LowTrim 10 and HighTrim 90 becomes newId with 10 and 90.
            var old = GroupConfigs.First((config) => config.GroupId == oldId);
            // The new entry is added before the old one is removed, because old is still needed to
            // read the trims.
            GroupConfigs.Add(new AnalogIOGroupConfiguration { GroupId = newId, LowTrim = old.LowTrim, HighTrim = old.HighTrim });
            GroupConfigs.Remove(old);
        }

        [JsonIgnore]
        public virtual MasterGroup MasterGroup
        {
            get
            {
                if (Location == null)
                {
                    return null;
                }
                // Returns null when no master group in the location has MasterGroupID, including
                // when the id is Guid.Empty.
                return Location.MasterGroups.Where((masterGroup) => masterGroup.Id == MasterGroupID).FirstOrDefault();
            }

            set
            {
                // Only the id is stored. Assigning null stores Guid.Empty, which the getter then
                // resolves to null unless a master group has that id.
                MasterGroupID = value != null ? value.Id : Guid.Empty;
            }
        }

        [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid MasterGroupID { get; set; }

        [JsonIgnore]
        public virtual Keypad LinkedKeypad
        {
            get
            {
                Keypad kp = null;
                if (Location != null)
                {
                    // kp stays null when LinkedKeypadId is not a key in KeypadsById.
                    Location.KeypadsById.TryGetValue(LinkedKeypadId, out kp);
                }
                return kp;
            }

            set
            {
                LinkedKeypadId = value != null ? value.Id : Guid.Empty;

            }
        }

        [JsonProperty("linked_keypad_id")]
        public virtual Guid LinkedKeypadId { get; set; }

        public void CacheDirectParentGroups(IEnumerable<Group> groups)
        {
            // The enumerable is stored as given. If it is a deferred query, it is evaluated again
            // each time DirectParentGroups is read.
            _directParentGroupsCache = groups;
            _isDirectParentGroupsCached = true;
        }

        public void ClearDirectParentGroupsCache()
        {
            _isDirectParentGroupsCached = false;
        }

        [JsonIgnore]
        public IEnumerable<Group> DirectParentGroups
        {
            get
            {
                if (_isDirectParentGroupsCached)
                {
                    return _directParentGroupsCache;
                }

                if (Location == null)
                {
                    return new HashSet<Group>();
                }

                // Matches on both MemberType and MemberId, so a grouping for another member type
                // that shares this Id is ignored. Groupings whose Group resolves to null are
                // dropped.
                return Location.Groupings.Where((grouping) => grouping.MemberType == AnalogIoConfiguration.Identifier && grouping.MemberId == Id).Select((grouping) => grouping.Group).Where((group) => group != null);
            }
        }
        #region Constructors

        /// <summary>
        /// Sets the same defaults as the public constructor, which JSON values then overwrite.
        /// GroupConfigs must exist before the group_ids setter runs.
        /// </summary>
        [JsonConstructor]
        internal AnalogIoConfiguration()
        {
            GroupType = GroupType.Port;
            OpenOrClosedMode = eOpenOrClosedMode.Closed;
            IoDirection = eIoDirection.Input;
            Name = Identifier;
            GroupConfigs = new HashSet<AnalogIOGroupConfiguration>();
        }

        public override string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        /// <summary>
        /// Unlike the JSON constructor, this one registers the new object with the given location
        /// through AddAssociation. A null location throws there.
        /// </summary>
        public AnalogIoConfiguration(Location location)
        {
            GroupType = GroupType.Port;
            OpenOrClosedMode = eOpenOrClosedMode.Closed;
            IoDirection = eIoDirection.Input;
            Name = Identifier;
            GroupConfigs = new HashSet<AnalogIOGroupConfiguration>();
            location.AddAssociation(this);

            //New fields
            BrightnessOverrideEnable = false;
            AlwaysApplyEnable = false;
        }

        #endregion

        #region Getters and Setters

        /// <summary>
        /// Null targets are skipped. A target with no config makes FirstOrDefault return null, and
        /// removing null from the set does nothing.
        /// </summary>
        public void RemoveContentTargets(IEnumerable<ContentTarget> contentTargets)
        {
            foreach (var g in contentTargets.Where((target) => target != null))
            {
                GroupConfigs.Remove(GroupConfigs.Where((config) => config.GroupId == g.Id).FirstOrDefault());
            }
        }

        public void AddContentTargets(IEnumerable<ContentTarget> groups)
        {
            foreach (var g in groups)
            {
                AddContentTarget(g);
            }
        }

        public void AddContentTarget(ContentTarget g)
        {
            // The duplicate check keeps at most one config per group id, so adding the same target
            // twice leaves its trims unchanged.
            if (g != null && GroupConfigs.Where((config) => config.GroupId == g.Id).Any() == false)
            {
                GroupConfigs.Add(new AnalogIOGroupConfiguration { GroupId = g.Id, LowTrim = 0, HighTrim = 100 });
            }
        }

        /// <summary>
        /// sf is a fraction that is stored as a whole percent, truncated by the int cast. For
        /// example, 0.255 is stored as 25 and read back by GetLowTrim as 0.25. First throws when g
        /// has no config, so AddContentTarget must run before any trim call.
        /// </summary>
        public void SetLowTrim(ContentTarget g, double sf)
        {
            GroupConfigs.Where((config) => config.GroupId == g.Id).First().LowTrim = (int)(sf * 100);
        }
        public double GetLowTrim(ContentTarget g)
        {
            // Dividing by 100.0 turns the stored percent back into a fraction between 0 and 1 for
            // the usual 0–100 range.
            return GroupConfigs.Where((config) => config.GroupId == g.Id).First().LowTrim / 100.0;
        }
        public void SetHighTrim(ContentTarget g, double sf)
        {
            // Same percent storage and missing-config behavior as SetLowTrim. For example, sf 1.0
            // stores 100.
            GroupConfigs.Where((config) => config.GroupId == g.Id).First().HighTrim = (int)(sf * 100);
        }
        public double GetHighTrim(ContentTarget g)
        {
            return GroupConfigs.Where((config) => config.GroupId == g.Id).First().HighTrim / 100.0;
        }

        public void RemoveTrigger(AnalogIoTrigger trigger)
        {
            // The link is cleared before Delete, so the trigger no longer matches Triggers for
            // this Id.
            trigger.AnalogIoConfigurationId = Guid.Empty;
            trigger.Delete();
        }

        public void RemoveTriggers(IEnumerable<AnalogIoTrigger> triggers)
        {
            foreach (var target in triggers)
            {
                RemoveTrigger(target);
            }
        }

        public void AddTrigger(AnalogIoTrigger trigger)
        {
            // Linking is done only through the id. The trigger appears in Triggers once it is in
            // Location.AnalogIoTriggers.
            trigger.AnalogIoConfigurationId = Id;
        }

        public void AddTriggers(IEnumerable<AnalogIoTrigger> triggers)
        {
            foreach (var target in triggers)
            {
                AddTrigger(target);
            }
        }

        public void ClearTriggers()
        {
            // ToList snapshots the lazy Triggers query, because deleting each trigger changes the
            // collection it filters.
            RemoveTriggers(Triggers.ToList());
        }

        public virtual ushort ConvertFootCandlesToScaledIntensityFactor()
        {
            // The arithmetic is done in uint before the cast and maps 0–100 foot candles onto
            // 0–65535. For example, 50 becomes 50 × 65535 / 100 = 32767, and 100 becomes 65535.
            return (ushort)((FootCandles * 0xFFFF) / 100);
        }

        /// <summary>
        /// Returns a list of all the channels that this configuration is assigned to.
        /// If NumberOfPorts == 1, the list contains 1 element.
        /// If NumberOfPorts == 4, the list contains 4 elements.
        /// If NumberOfPorts == 8, the list contains 8 elements.
        /// </summary>
        public virtual List<ushort> OblaniaChannels
        {
            get
            {
                var channels = new List<ushort>();

                // Port numbers are treated as one-based and channels as zero-based. For example,
                // FirstPortNumber 3 with 4 ports gives channels 2, 3, 4 and 5.
                for (var i = FirstPortNumber; i < (FirstPortNumber + NumberOfPorts); i++)
                {
                    channels.Add((ushort)(i - 1));
                }

                return channels;
            }
        }

        public bool IsOutput
        {
            get
            {
                return IoDirection == eIoDirection.Output;
            }
        }

        public bool IsInput
        {
            get
            {
                return IoDirection == eIoDirection.Input;
            }
        }

        public bool Is010VOutput
        {
            get
            {
                // Requires output direction as well as the 0–10 V hardware mode, so an input in
                // that mode returns false.
                return IsOutput && AIOHardwareConfiguration == eAioHardwareConfiguration._0_10V;
            }
        }


        public bool IsContactClosureInput
        {
            get
            {
                return IsInput && AIOHardwareConfiguration == eAioHardwareConfiguration.ContactClosure;
            }
        }

        public bool IsAGangedOutput
        {
            get
            {
                // Only the two ganged relay profiles count, and only when the direction is output.
                return IsOutput && ((AnalogProfile == AnalogProfile.OnOffRelayGangedTwo) || (AnalogProfile == AnalogProfile.OnOffRelayGangedFour));
            }
        }

        public bool IsContactClosureOutput
        {
            get
            {
                // All three must hold: output direction, contact closure hardware, and either the
                // OnOffRelay or the EMTrigger profile.
                return IsOutput && AIOHardwareConfiguration == eAioHardwareConfiguration.ContactClosure && ((AnalogProfile == AnalogProfile.OnOffRelay) || (AnalogProfile == AnalogProfile.EMTrigger));
            }
        }

        public bool IsEmergencyModeTrigger
        {
            get
            {
                // Depends only on the profile, not on IoDirection.
                if(AnalogProfile == AnalogProfile.EmergencyModeInput)
                {
                    return true;
                }

                return false;
            }

        }

        public bool IsMasterBrightnessTrigger
        {
            get
            {
                switch (AnalogProfile)
                {
                    case AnalogProfile.MasterDimmingContactClosure:
                    case AnalogProfile.MasterDimmingPotentiometer:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns true for every profile except OnOffRelay and EMTrigger. This differs from
        /// ProfileIsScalable, which names five specific profiles.
        /// </summary>
        public override bool IsScalable
        {
            get
            {
                switch (AnalogProfile)
                {
                    case AnalogProfile.OnOffRelay:
                    case AnalogProfile.EMTrigger:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// This is a static allow-list check on a given profile. It reads no instance state and
        /// returns false for any profile it does not list.
        /// </summary>
        static public bool ProfileIsScalable(AnalogProfile ap)
        {
            switch (ap)
            {
                case AnalogProfile.ScaleTriggerFixtureDim:
                case AnalogProfile.LevitonSingleChannelPhotocell:
                case AnalogProfile.ScaledMasterTrigger:
                case AnalogProfile.GangedAnalogManualset:
                case AnalogProfile.LevitonMultiChannelPhotocell:
                    return true;
                default:
                    return false;
            }
        }

        public bool ProfileIsLinkedToKeypad
        {
            get
            {
                switch (AnalogProfile)
                {
                    // These two profiles are the ones whose behavior uses LinkedKeypad and
                    // SelectedKeypadButtonNum.
                    case AnalogProfile.ButtonLEDFeedbackLogicTrigger:
                    case AnalogProfile.KeypadLightLinked:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public bool IsInputIntensityProfile
        {
            get
            {
                // Any non-input direction returns false before the profile is checked.
                if (IsInput)
                {
                    switch (AnalogProfile)
                    {
                        case AnalogProfile.ScaleTriggerFixtureDim:
                        case AnalogProfile.LevitonSingleChannelPhotocell:
                            {
                                return true;
                            }
                        default:
                            {
                                return false;
                            }
                    }
                }
                else return false;
            }
        }

        public bool IsLevitonDimmingPhotocell
        {
            get
            {
                // Covers both the single-channel and the multi-channel photocell profiles, but
                // only for inputs.
                if (IsInput)
                {
                    switch (AnalogProfile)
                    {
                        case AnalogProfile.LevitonSingleChannelPhotocell:
                        case AnalogProfile.LevitonMultiChannelPhotocell:
                            {
                                return true;
                            }
                        default:
                            {
                                return false;
                            }
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the actual list of port numbers that are used by this configuration.
        /// If NumberOfPorts == 1, the list contains 1 element.
        /// If NumberOfPorts == 4, the list contains 4 elements.
        /// If NumberOfPorts == 8, the list contains 8 elements.
        /// </summary>
        public List<uint> GetListOfPortNums()
        {
            // Same range as UsedPortNumbers but kept as uint. For example, FirstPortNumber 9 with
            // 4 ports gives [9, 10, 11, 12].
            var channels = new List<uint>();

            for (var i = FirstPortNumber; i < (FirstPortNumber + NumberOfPorts); i++)
            {
                channels.Add(i);
            }

            return channels;
        }

        /// <summary>
        /// Convenient function for returning the LastPortNumber, called from the view.
        /// </summary>
        public uint LastPortNumber
        {
            get
            {
                // Inclusive end of the range. For example, FirstPortNumber 5 with 4 ports gives 8.
                // With 0 ports it is FirstPortNumber − 1.
                return FirstPortNumber + NumberOfPorts - 1;
            }
        }
        #endregion

        /// <summary>
        /// Delete this object.
        /// </summary>
        public override void Delete()
        {
            // Linked triggers are deleted first from a snapshot, since each Delete may change
            // Location.AnalogIoTriggers.
            foreach (var t in Triggers.ToList())
            {
                t.Delete();
            }

            // Remove any groups/scenes presetting
            Grouping.DeleteAllTargeting(Location, this);

            // The master group is resolved through Location here, before this object is removed
            // from the location.
            if (MasterGroup != null)
            {
                Location.RemoveAssociation(MasterGroup);
            }
            // The association is removed only after all dependents are gone, and base.Delete runs
            // last.
            Location.RemoveAssociation(this);

            base.Delete();
        }

        /// <summary>
        /// Used for "Duplicating" a configuration in the Location,
        /// it updates the Id and the ParentIds for this object, and its children.
        /// </summary>
        public override void Recreate()
        {
            // The new id is generated first so every reference can be repointed before Id itself
            // changes.
            var newId = GuidComb.Gen();

            // Triggers and the Groupings filter both match on the old Id, so Id must not be
            // reassigned until after these loops.
            foreach (var trigger in Triggers.ToList())
            {
                trigger.AnalogIoConfigurationId = newId;
            }

            // Matches only on MemberId and does not filter by MemberType.
            foreach (var groupMembering in Location.Groupings.Where((grouping) => grouping.MemberId == Id))
            {
                groupMembering.MemberId = newId;
            }

            // The old id is swapped for the new one in each master group's GroupIds, working from
            // a snapshot of MasterGroups.
            foreach (var masterGroup in MasterGroups.ToList())
            {
                masterGroup.GroupIds.Remove(Id);
                masterGroup.GroupIds.Add(newId);
            }

            // Scene states and DMX triggers that target this object are repointed by TargetId,
            // each from a ToList snapshot.
            foreach (var scene in SceneStates.ToList())
            {
                scene.TargetId = newId;
            }

            foreach (var dmxTrigger in DmxTriggers.ToList())
            {
                dmxTrigger.TargetId = newId;
            }

            // Id changes last. The created and updated timestamps are reset so the copy reads as a
            // new record, while GroupConfigs, which point to groups rather than to this object,
            // are kept.
            Id = newId;
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }

    }

}
