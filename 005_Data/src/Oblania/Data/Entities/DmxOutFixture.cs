/*
 * Defines a DMX output fixture in a Location, addressed by profile, DMX slot and channel and
 * linked to a satellite by id. Its direct parent groups come from the location's grouping records
 * that match this type's identifier and Id. A caller can override that with
 * CacheDirectParentGroups, and the override holds until ClearDirectParentGroupsCache.
 * AllUserGroups extends the direct parents with each one's ancestors. Recreate generates a new id
 * and rewrites the groupings, master group ids, scene states and DMX triggers that point at this
 * fixture before it switches Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities.Interfaces;
using Newtonsoft.Json;
using IGroupMember = Oblania.Data.Entities.Interfaces.IGroupMember;
using Oblania.Controller.Helpers;

namespace Oblania.Data.Entities
{
    public class DmxOutFixture : ContentTarget, IUpdatableItem, ISyncable, IGroupMember
    {
        public const string Identifier = "DMXOutFixture";
        /// <summary>
        /// Holds the sequence the caller passed in. It is returned without copying while
        /// _parentGroupsCached is true.
        /// </summary>
        private IEnumerable<Group> _parentGroups;
        private bool _parentGroupsCached;

        [JsonConstructor]
        internal DmxOutFixture() : base()
        {
            GroupType = GroupType.DMXOut;
        }

        public DmxOutFixture(Location location)
            : base()
        {
            GroupType = GroupType.DMXOut;
            // The fixture joins the root group only when the location has one. Location
            // registration happens either way.
            if (location.RootGroup != null) location.RootGroup.AddDMXOut(this);
            location.AddAssociation(this);
        }

        [JsonProperty("profile")]
        public virtual DmxFixtureTypes Profile { get; set; }

        [JsonProperty("dmx_slot")]
        public virtual ushort DMXSlot { get; set; }

        [JsonProperty("oblania_channel")]
        public virtual ushort OblaniaChannel { get; set; }

        [JsonIgnore]
        public virtual Satellite Satellite
        {
            get
            {
                Satellite value = null;
                // An empty or unknown SatelliteId gives null.
                if (Location != null)
                    Location.SatellitesById.TryGetValue(SatelliteId, out value);
                return value;
            }
            set
            {
                SatelliteId = value != null ? value.Id : Guid.Empty;
            }
        }

        [JsonProperty("satellite_id")]
        public Guid SatelliteId { get; set; }

        public void CacheDirectParentGroups(IEnumerable<Group> groups)
        {
            _parentGroups = groups;
            _parentGroupsCached = true;
        }

        /// <summary>
        /// Only the flag is reset. The old sequence stays referenced but is no longer returned.
        /// </summary>
        public void ClearDirectParentGroupsCache()
        {
            _parentGroupsCached = false;
        }

        [JsonIgnore]
        public IEnumerable<Group> DirectParentGroups
        {
            get
            {
                if (_parentGroupsCached)
                    return _parentGroups;

                if (Location == null)
                    return new HashSet<Group>();

                #region Linq version

                // Matching both MemberType and MemberId keeps out groupings for other member types
                // that share the Guid, and groupings whose Group resolves to null are dropped.
                return Location.Groupings
                    .Where(gs => gs.MemberType == Identifier && gs.MemberId == Id)
                    .Select(gt => gt.Group)
                    .Where(gu => gu != null);

                #endregion Linq version
            }
        }

        [JsonIgnore]
        public IEnumerable<Group> AllUserGroups
        {
            get
            {
                // Copying into a HashSet removes duplicates and fixes the set being iterated while
                // parentGroups grows. For example, direct parents A and B under root R give {A, B,
                // R}, with R listed once.
                var directParentGroups = new HashSet<Group>(DirectParentGroups);
                var parentGroups = new HashSet<Group>(directParentGroups);
                foreach (var group in directParentGroups)
                {
                    parentGroups.UnionWith(group.Ancestors);
                }
                return parentGroups;
            }
        }

        public override string GetIdentifier => Identifier;

        public override void Recreate()
        {
            var newId = GuidComb.Gen();

            #region Update groupings

            // Location must be set here because it is dereferenced directly.
            var groupings = Location.Groupings.Where(gv => gv.MemberId == Id);
            foreach (var grouping in groupings)
            {
                grouping.MemberId = newId;
            }

            #endregion Update groupings

            #region Update master groups

            foreach (var masterGroup in MasterGroups.ToList())
            {
                // Remove then Add swaps the old id for the new one in each master group's
                // GroupIds.
                masterGroup.GroupIds.Remove(Id);
                masterGroup.GroupIds.Add(newId);
            }

            #endregion Update master groups

            #region Update scene states

            foreach (var sceneState in SceneStates.ToList())
            {
                sceneState.TargetId = newId;
            }

            #endregion Update scene states

            #region Update triggers

            foreach (var dmxTrigger in DmxTriggers.ToList())
            {
                dmxTrigger.TargetId = newId;
            }

            #endregion Update triggers

            // Id is replaced only after every reference is rewritten, while the lookups above can
            // still match the old Id.
            Id = newId;
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }
    }
}
