/*
 * Models a content target that belongs to a Location. It stores none of its relationships: master
 * groups, groups, scene states, DMX triggers and its photosensor configuration are found by
 * querying that Location's collections for this Id. Two opt-in caches let batch callers freeze the
 * costlier lookups. The Cache/Activate methods compute and store the current answer, and the
 * Clear/Deactivate methods switch the getters back to live queries. Delete walks the same derived
 * relationships to detach the target before asking the Location to drop it.
 */
using Oblania.Data.Entities.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblania.Data.Entities
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ContentTarget : TemplatedItem, IGroup, ISyncable, ILocatable, IContentTarget, IUpdatableItem
    {
        #region Constants

        /// <summary>
        /// Dimmer hides this constant with its own of the same name, so the virtual GetIdentifier
        /// is the way to get the runtime type's identifier.
        /// </summary>
        public const string Identifier = "ContentTarget";

        #endregion

        #region Backing Variables

        /// <summary>
        /// When true, HasPhotosensorIntensityControl returns _hasPhotosensorIntensityControlValue
        /// instead of searching the Location's analog IO configurations.
        /// </summary>
        private bool _hasPhotosensorIntensityControlCached;
        private bool _hasPhotosensorIntensityControlValue;

        #endregion

        #region Public Members

        [JsonProperty( "nickname", NullValueHandling = NullValueHandling.Ignore )]
        public virtual string Name { get; set; }

        [JsonProperty( "group_type", NullValueHandling = NullValueHandling.Ignore )]
        public virtual GroupType GroupType { get; set; }

        [JsonProperty( "location" )]
        public virtual Location Location { get; set; }

        [JsonIgnore]
        public virtual IEnumerable<MasterGroup> MasterGroups
        {
            get
            {
                // While the flag is set, the stored snapshot is returned even if the Location has
                // changed since. It is refreshed only by ClearCache followed by CacheMasterGroups.
                if ( MasterGroupsCached )
                    return CachedMasterGroups;

                // A HashSet, so a master group matched by more than one route appears once.
                var masterGroups = new HashSet<MasterGroup>();

                if ( Location != null )
                {
                    foreach ( var masterGroup in Location.MasterGroups )
                    {
                        // A master group whose GroupIds lists this Id matches directly, and the
                        // descendant search below is skipped for it.
                        if ( masterGroup.GroupIds.Contains( Id ) )
                        {
                            masterGroups.Add( masterGroup );
                            continue;
                        }

                        // Despite the name, this holds every descendant group plus the Group-typed
                        // direct children, so a target nested at any depth matches.
                        var directChildGroups  = masterGroup.AllDescendantGroups.Union( masterGroup.Groups.OfType<Group>() );
                        var isDirectChildGroup = directChildGroups.Contains( this );
                        // A master group also matches when this target is reached as a third-party
                        // output of any of those groups.
                        var isIndirectGroup    = directChildGroups.SelectMany( n => n.DescendantThirdPartyOutputs ).Contains( this );
                        if ( isDirectChildGroup || isIndirectGroup )
                            masterGroups.Add( masterGroup );
                    }
                }

                return masterGroups;
            }
        }

        /// <summary>
        /// Gets a value indicating whether cached MasterGroup objects should be used to obtain
        /// MasterGroup information as well as the direct parent Group objects.
        /// </summary>
        /// <remarks>
        /// During batch operations, caching MasterGroup information prevents large portions of
        /// content graph from being loaded into Hibernate Session cache, improving performance.
        /// </remarks>
        [JsonIgnore]
        public bool MasterGroupsCached { get; set; }

        [JsonIgnore]
        public IEnumerable<MasterGroup> CachedMasterGroups { get; set; }

        [JsonIgnore]
        public IEnumerable<SceneState> SceneStates
        {
            get
            {
                // This is a lazy query, so each enumeration re-filters by the current Id. It
                // yields an empty set when there is no Location.
                return Location == null
                    ? new HashSet<SceneState>()
                    : Location.SceneStates.Where( o => o.TargetId == Id );
            }
        }

        [JsonIgnore]
        public IEnumerable<DmxTrigger> DmxTriggers
        {
            get
            {
                return Location == null
                    ? new HashSet<DmxTrigger>()
                    : Location.DmxTriggers.Where( p => p.TargetId == Id );
            }
        }

        [JsonIgnore]
        public bool HasPhotosensorIntensityControl
        {
            get
            {
                // The cached path returns the value captured at activation, even if the
                // configurations have changed since.
                if ( _hasPhotosensorIntensityControlCached )
                    return _hasPhotosensorIntensityControlValue;

                return PhotosensorIntensityConfiguration != null;
            }
        }

        [JsonIgnore]
        public AnalogIoConfiguration PhotosensorIntensityConfiguration
        {
            get
            {
                // Location must be set here. The result is the first input-intensity-profile
                // configuration whose descendant targets include this target, or null if none
                // does.
                var configurations = Location.AnalogIoConfigurations
                    .Where( q => q.IsInputIntensityProfile );

                return configurations.FirstOrDefault( r =>
                    r.AllDescendantTargets.Contains( this ) );
            }
        }

        [JsonIgnore]
        public IEnumerable<Group> Groups
        {
            get
            {
                // Unlike Dimmer.DirectParentGroups, this matches on MemberId alone, without
                // filtering on MemberType or dropping null groups.
                return Location == null
                    ? new List<Group>()
                    : Location.Groupings.Where( s => s.MemberId == Id ).Select( t => t.Group );
            }
        }

        #endregion

        #region Virtual Members

        public virtual string GetIdentifier
        {
            get { return Identifier; }
        }

        public virtual bool IsScalable
        {
            get { return true; }
        }

        #endregion

        #region Methods

        public override int GetHashCode()
        {
            // The hash follows Id, so it changes whenever Id is reassigned, as Dimmer.Recreate
            // does.
            return Id.GetHashCode();
        }

        /// <summary>
        /// Deletes this content target.
        /// </summary>
        public virtual void Delete()
        {
            // Delete groupings where this is a member of a group
            foreach ( Grouping grouping in Location.Groupings.Where( u => u.MemberId == Id || u.GroupId == Id ).ToArray() )
                grouping.Delete();

            // The grouping pass above also deletes groupings where this target is the group
            // (GroupId == Id). Each list here is snapshotted with ToList, so the loop iterates a
            // fixed set rather than a live query over collections the calls may change.
            foreach ( var masterGroup in MasterGroups.ToList() )
                masterGroup.RemoveTarget( this );

            foreach ( var state in SceneStates.ToList() )
                state.Delete();

            foreach ( var trigger in DmxTriggers.ToList() )
                trigger.RemoveTarget();

            // Detaching from the Location comes last, because every lookup above queries the
            // Location for this Id.
            Location.RemoveAssociation( this );
        }

        public void CacheMasterGroups()
        {
            // MasterGroups returns a fully built HashSet, so this stores a snapshot. If the flag
            // is already set, the getter returns the old snapshot, which is stored again.
            CachedMasterGroups  = MasterGroups;
            MasterGroupsCached = true;
        }

        public void ClearCache()
        {
            // Only the flag is reset. The old snapshot stays referenced but the getter ignores it.
            MasterGroupsCached = false;
        }

        public void ActivatePhotosensorControlCache()
        {
            // The value is computed before the flag is set, so the live search runs once here and
            // later reads reuse it.
            _hasPhotosensorIntensityControlValue  = PhotosensorIntensityConfiguration != null;
            _hasPhotosensorIntensityControlCached = true;
        }

        public void DeactivatePhotosensorControlCache()
        {
            _hasPhotosensorIntensityControlCached = false;
        }

        #endregion
    }
}
