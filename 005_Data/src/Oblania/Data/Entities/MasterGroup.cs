/*
 * A master group keeps a set of content-target ids inside a location and resolves them on demand
 * through its Location into groups, their descendant groups, emitters and third-party outputs.
 * Keypads are found the other way round, by scanning the location for keypads whose MasterGroupID
 * equals this group's Id. Adding or removing targets only edits the id set. Recreate gives the
 * group a new id and first rewrites it into the keypads, satellites, keypad buttons, time trigger
 * entries and analog IO configurations that held the old one. The location-taking constructors
 * register the group with AddAssociation, and Delete unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Oblania.Types;
using Oblania.Utils;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MasterGroup : UpdatableItem, ISyncable, ILocatable
    {
        public const string Identifier = "MasterGroup";

        private ushort _logicalAddress;

        /// <summary>
        /// Members are stored as ids, not objects. An id with no matching entry in
        /// Location.ContentTargets stays in the set but never shows up in Groups.
        /// </summary>
        private HashSet<Guid> _targets;

        private Location _location;

        [JsonProperty(PropertyName = "logical_address", NullValueHandling = NullValueHandling.Ignore)]
        public virtual ushort LogicalAddress
        {
            get
            {
                return _logicalAddress;
            }
            set
            {
                _logicalAddress = value;
            }
        }

        [JsonIgnore]
        public virtual IEnumerable<ContentTarget> Groups
        {
            get
            {
                // An unplaced group, or one with a null or empty id set, yields a fresh empty set
                // instead of querying the location.
                if (Location == null || GroupIds == null || GroupIds.Count == 0)
                {
                    return new HashSet<ContentTarget>();
                }

                // This is a lazy query, so each enumeration sees the current GroupIds, including
                // changes made after the property was read.
                return Location.ContentTargets.Where(pg => GroupIds.Contains(pg.Id));
            }
            set
            {
                // The setter replaces the whole id set, and duplicate targets collapse to one id.
                // A null value makes Select throw.
                GroupIds = new HashSet<Guid>(value.Select(ph => ph.Id));
            }
        }

        public virtual IEnumerable<Group> AllDescendantGroups
        {
            get
            {
                // Only members that are Group instances contribute, and the members themselves are
                // not included. ControlledByShow unions them back in.
                return Groups.OfType<Group>().SelectMany(pi => pi.Descendants);
            }
        }

        [JsonIgnore]
        public virtual IEnumerable<Emitter> DescendantEmitters
        {
            get
            {
                // Non-Group targets are filtered out first, so the `as Group` cast cannot yield
                // null here.
                IEnumerable<Emitter> emitters = Groups.Where(pj => pj is Group).SelectMany(pk => (pk as Group).DescendantEmitters);

                // Hopefully the following step is not necessary since there shouldn't be redundant childen, but
                // why chance it

                return emitters.Distinct();
            }
        }

        [JsonIgnore]
        public virtual IEnumerable<ContentTarget> DescendantThirdPartyOutputs
        {
            get
            {
                IEnumerable<ContentTarget> thirdPartyOutputTargets = Groups.OfType<Group>().SelectMany(pl => pl.DescendantThirdPartyOutputs);

                // Hopefully the following step is not necessary since there shouldn't be redundant childen, but
                // why chance it

                return thirdPartyOutputTargets.Distinct();
            }
        }

        [JsonProperty(PropertyName = "group_ids", NullValueHandling = NullValueHandling.Ignore)]
        public HashSet<Guid> GroupIds
        {
            get
            {
                return _targets;
            }
            set
            {
                _targets = value;
            }
        }

        [JsonProperty(PropertyName = "location", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Location Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        /// <summary>
        /// Retrieve list of keypads assigned to this Group
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Keypad> Keypads
        {
            get
            {
                if (Location == null)
                {
                    return new HashSet<Keypad>();
                }

                return Location.Keypads.Where(pm => pm.MasterGroupID == Id);
            }
        }

        [JsonConstructor]
        internal MasterGroup()
        {
            // The id set starts empty so that Groups and AddTarget work even if the JSON has no
            // group_ids.
            GroupIds = new HashSet<Guid>();
        }

        public MasterGroup(Location location)
        {
            GroupIds = new HashSet<Guid>();
            location.AddAssociation(this);
        }

        public MasterGroup(ushort logicalAddress, Location loc)
        {
            LogicalAddress = logicalAddress;
            loc.AddAssociation(this);
            GroupIds = new HashSet<Guid>();
        }

        public string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        public void AddTarget(ContentTarget target)
        {
            // Adding an id that is already present leaves the set unchanged.
            GroupIds.Add(target.Id);
        }

        public void AddTargets(IEnumerable<ContentTarget> targets)
        {
            foreach (ContentTarget target in targets)
            {
                AddTarget(target);
            }
        }

        public void RemoveTarget(ContentTarget target)
        {
            GroupIds.Remove(target.Id);
        }

        public void RemoveTargets(IEnumerable<ContentTarget> targets)
        {
            foreach (ContentTarget target in targets)
            {
                RemoveTarget(target);
            }
        }

        public void ClearTargets()
        {
            // Groups is a lazy query over GroupIds, so it is copied with ToList first; removing
            // ids while that query is still enumerating the HashSet would make it throw. Only ids
            // that resolve to a content target are removed.
            RemoveTargets(Groups.ToList());
        }

        public override void Recreate()
        {
            Guid newMasterGroupID = GuidComb.Gen();

            // Find keypads that reference or are scheduled to reference this MasterGroup

            foreach (var keypad in Keypads.ToList())
            {
                // Keypads is built from the old Id, so it is copied to a list before any keypad is
                // moved to the new id.
                keypad.MasterGroupID = newMasterGroupID;
            }

            // Similarly for Satellites and KeypadButtons

            if (Location != null)
            {
                // And Satellites
                foreach (var dmxInputSatellite in Location.Satellites.Where(pn => pn.DMXInputMasterGroupId == Id).ToList())
                {
                    dmxInputSatellite.DMXInputMasterGroupId = newMasterGroupID;
                }

                foreach (var armAnalogInputSatellite in Location.Satellites.Where(po => po.AnalogInputMasterGroupId == Id).ToList())
                {
                    armAnalogInputSatellite.AnalogInputMasterGroupId = newMasterGroupID;
                }

                // And KeypadButtons

                foreach (var keypadButton in Location.KeypadButtons.Where(pp => pp.MasterGroupId == Id))
                {
                    keypadButton.MasterGroupId = newMasterGroupID;
                }

                foreach (var timeTriggerEntry in Location.TimeTriggerEntries.Where(pq => pq.MasterGroupId == Id))
                {
                    timeTriggerEntry.MasterGroupId = newMasterGroupID;
                }

                foreach (var analogIoConfiguration in Location.AnalogIoConfigurations.Where(pr => pr.MasterGroupID == Id))
                {
                    analogIoConfiguration.MasterGroupID = newMasterGroupID;
                }
            }

            // Id is replaced only after all the loops above, because each one matches against the
            // old Id; changing it first would make them all find nothing.
            Id = newMasterGroupID;

            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }

        /// <summary>
        /// Determine if scenes that control groups in this MasterGroup are part of the specified show.
        /// </summary>
        /// <param name="show">Show to verify.</param>
        /// <returns>True if the show controls any group in this Master Group.</returns>
        public bool ControlledByShow(TimeTriggerEntry show)
        {
            // Find all the scenes referenced in this show

            Scene[] scenesInShow =
                show.TimeTriggers.Where(ps => ps.Scene != null).Select(pt => pt.Scene).ToArray();

            // Check each group in this masterGroup to see if it is affected by one of the scenes
            foreach (var group in AllDescendantGroups.Union(Groups.OfType<Group>()).ToArray())
            {
                foreach (var scene in scenesInShow)
                {
                    // A scene counts only if it maps to an enabled state for this group. The first
                    // match returns true. For example, a show whose only time trigger has a null
                    // Scene gives an empty scenesInShow, so the result is false.
                    var sceneState = scene.MapSceneState(group);

                    if (sceneState != null && sceneState.IsEnabled)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Once Location is null, further calls do nothing. Keypads and other entities that hold
        /// this group's id are not changed here.
        /// </summary>
        public virtual void Delete()
        {
            if (Location != null)
            {
                Location.RemoveAssociation(this);
                Location = null;
            }
        }
    }
}
