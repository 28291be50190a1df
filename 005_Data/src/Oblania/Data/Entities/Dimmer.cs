/*
 * Specializes the content target as a dimmer with a port number, trim range, enabled flag, dim
 * curve and a device reference stored only as a Guid. The public constructors fill in defaults and
 * then register the dimmer with its Location, whose collections every lookup here queries by Id.
 * DirectParentGroups can be frozen through an explicit cache. GetSplineDimCurve turns the DimCurve
 * choice into breakpoint tables for a SplineDimCurve. Recreate gives the dimmer a fresh Id and
 * rewrites the groupings, master groups and scene states that referred to the old one.
 */
using Oblania.Data.Entities.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblania.Data.Entities
{
    public class Dimmer : ContentTarget, IContentTarget, IUpdatableItem, ISyncable, IGroupMember
    {
        #region Constants

        public const string Identifier = "Dimmer";

        #endregion

        #region Backing Variables

        /// <summary>
        /// This is set only through CacheDirectParentGroups and returned exactly as given, so a
        /// lazy query passed in is re-evaluated on each read.
        /// </summary>
        private IEnumerable<Group> _directParentGroupsCache;
        private bool _directParentGroupsCached;

        private bool   _enabled;
        private uint   _highTrim;
        private uint   _lowTrim;
        private ushort _portNumber;

        private DimCurveType _dimCurve;

        private Guid _deviceId;

        #endregion

        #region Constructors

        /// <summary>
        /// Used by JSON.NET/Hibernate.
        /// </summary>
        [JsonConstructor]
        internal Dimmer() :base()
        {
            // Only GroupType is set here. Enabled stays false and both trims stay zero until
            // deserialization or Hibernate supplies values.
            GroupType = GroupType.Dimmer;
        }

        public Dimmer( Location location )
        {
            GroupType = GroupType.Dimmer;
            // The defaults are enabled with a trim range of 0 to 100. This overload leaves Name
            // null and PortNumber 0.
            Enabled   = true;
            LowTrim   = 0;
            HighTrim  = 100;
            
            // Registration comes after the fields are set, so the Location receives a fully
            // initialized dimmer. A null location throws at this call.
            location.AddAssociation( this );
        }

        public Dimmer( Location location, string name, ushort portNumber )
        {
            GroupType  = GroupType.Dimmer;
            Enabled    = true;
            LowTrim    = 0;
            HighTrim   = 100;
            Name       = name;
            PortNumber = portNumber;

            location.AddAssociation( this );
        }

        #endregion

        #region Public Members

        [JsonProperty( "enabled" )]
        public virtual bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [JsonProperty( "high_trim" )]
        public virtual uint HighTrim
        {
            get { return _highTrim; }
            set { _highTrim = value; }
        }

        [JsonProperty( "low_trim" )]
        public virtual uint LowTrim
        {
            get { return _lowTrim; }
            set { _lowTrim = value; }
        }

        [JsonProperty( "port_number" )]
        public virtual ushort PortNumber
        {
            get { return _portNumber; }
            set { _portNumber = value; }
        }

        [JsonProperty( "dimcurve" )]
        public virtual DimCurveType DimCurve
        {
            get { return _dimCurve; }
            set { _dimCurve = value; }
        }

        [JsonIgnore]
        public virtual Device Device
        {

            get
            {
                // The device is resolved by scanning Location.AllDevices for DeviceId. The result
                // is null when there is no Location or no device has that Id.
                return Location == null 
                    ? null 
                    : Location.AllDevices.Where( v => v.Id == DeviceId ).FirstOrDefault();
            }
            set
            {
                // Only the Id is kept, so the getter re-resolves the device on every read.
                // Assigning null stores Guid.Empty.
                DeviceId = value != null ? value.Id : Guid.Empty;
            }
        }

        [JsonProperty( "device_id" )]
        public Guid DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        #endregion

        #region Interface Implementation: IGroupMember

        public void CacheDirectParentGroups( IEnumerable<Group> groups )
        {
            _directParentGroupsCache  = groups;
            _directParentGroupsCached = true;
        }

        public void ClearDirectParentGroupsCache()
        {
            _directParentGroupsCached = false;
        }

        [JsonIgnore]
        public IEnumerable<Group> DirectParentGroups
        {
            get
            {
                // When cached, this returns whatever was passed in, without the MemberType or null
                // filtering below.
                if ( _directParentGroupsCached )
                    return _directParentGroupsCache;

                // Only groupings whose MemberType equals this class's Identifier constant match,
                // so a grouping recorded for another member type with the same Id is excluded.
                // Groupings whose Group is null are dropped.
                return Location == null
                    ? new HashSet<Group>()
                    : Location.Groupings
                         .Where( w => w.MemberType == Identifier && w.MemberId == Id )
                         .Select( x => x.Group )
                         .Where( y => y != null );
            }
        }

        #endregion

        #region Virtual Members

        /// <summary>
        /// Code holding a ContentTarget reference still gets the dimmer identifier through this
        /// override. The constant alone would not give it, because constants are resolved by static
        /// type.
        /// </summary>
        public override string GetIdentifier
        {
            get { return Identifier; }
        }

        #endregion

        #region Methods

        public string GetDimCurveDisplayName()
        {
            // Any DimCurve value outside the three named cases yields "Unknown".
            switch ( DimCurve )
            {
                case DimCurveType.Linear:
                    return "Linear";

                case DimCurveType.SquareLaw:
                    return "Square Law";

                case DimCurveType.Oblania:
                    return "Oblania";

                default:
                    return "Unknown";
            }
        }

        public SplineDimCurve GetSplineDimCurve()
        {
            // Fresh arrays are built on every call. The switch only chooses which y table
            // accompanies the shared x breakpoints.
            ushort[] x;
            ushort[] y;

            // Every curve uses the same x breakpoints; only the y values differ, and unknown curve
            // types fall back to the same table as Oblania.
            switch ( DimCurve )
            {
                case DimCurveType.Linear:
                    x = new ushort[] { 0x0041, 0x0041, 0x0041, 0x0600, 0x0a40, 0x12c0, 0x1c80, 0x2900, 0x3840, 0x4e20, 0x73a0, 0x9538, 0xaca8, 0xc030, 0xcbe8, 0xdb88, 0xecb8, 0xf67c, 0xfcbc, 0xfee2, 0xff46, 0xffe0, 0xffe0, 0xffff };
                    y = new ushort[] { 0x0001, 0x0211, 0x0618, 0x0938, 0x0d4c, 0x12b7, 0x16ab, 0x1cf3, 0x2516, 0x3011, 0x38d0, 0x4036, 0x4583, 0x4bd0, 0x5355, 0x5d01, 0x621c, 0x6e72, 0x6e58, 0x782d, 0x782d };
                    break;

                case DimCurveType.SquareLaw:
                    x = new ushort[] { 0x0041, 0x0041, 0x0041, 0x0600, 0x0a40, 0x12c0, 0x1c80, 0x2900, 0x3840, 0x4e20, 0x73a0, 0x9538, 0xaca8, 0xc030, 0xcbe8, 0xdb88, 0xecb8, 0xf67c, 0xfcbc, 0xfee2, 0xff46, 0xffe0, 0xffe0, 0xffff };
                    y = new ushort[] { 0x06d1, 0x116b, 0x1619, 0x1b60, 0x204d, 0x253e, 0x2a46, 0x301b, 0x383d, 0x4114, 0x484c, 0x4e15, 0x52bd, 0x5735, 0x5d6e, 0x64b4, 0x6b34, 0x7130, 0x7571, 0x782d, 0x782d };
                    break;

                case DimCurveType.Oblania:
                    x = new ushort[] { 0x0041, 0x0041, 0x0041, 0x0600, 0x0a40, 0x12c0, 0x1c80, 0x2900, 0x3840, 0x4e20, 0x73a0, 0x9538, 0xaca8, 0xc030, 0xcbe8, 0xdb88, 0xecb8, 0xf67c, 0xfcbc, 0xfee2, 0xff46, 0xffe0, 0xffe0, 0xffff };
                    y = new ushort[] { 0x1bf9, 0x1bf9, 0x1bf9, 0x1bfb, 0x1bd8, 0x1c80, 0x1e03, 0x1fe3, 0x2399, 0x2957, 0x2f8a, 0x3556, 0x3ad2, 0x405b, 0x48f5, 0x53bc, 0x5e78, 0x676e, 0x6e47, 0x75c0, 0x75c0 };
                    break;

                default:
                    x = new ushort[] { 0x0041, 0x0041, 0x0041, 0x0600, 0x0a40, 0x12c0, 0x1c80, 0x2900, 0x3840, 0x4e20, 0x73a0, 0x9538, 0xaca8, 0xc030, 0xcbe8, 0xdb88, 0xecb8, 0xf67c, 0xfcbc, 0xfee2, 0xff46, 0xffe0, 0xffe0, 0xffff };
                    y = new ushort[] { 0x1bf9, 0x1bf9, 0x1bf9, 0x1bfb, 0x1bd8, 0x1c80, 0x1e03, 0x1fe3, 0x2399, 0x2957, 0x2f8a, 0x3556, 0x3ad2, 0x405b, 0x48f5, 0x53bc, 0x5e78, 0x676e, 0x6e47, 0x75c0, 0x75c0 };
                    break;
            }

            return new SplineDimCurve( x, y );
        }

        /// <summary>
        /// Recreates this dimmer.
        /// </summary>
        public override void Recreate()
        {
            // A comb Guid is generated first. Every reference to the old Id is moved to it before
            // Id itself changes, because each lookup below filters on the current Id.
            var newGuid = GuidComb.Gen();
            // Only groupings where this dimmer is the member are rewritten, not those where it is
            // the group.
            foreach ( var grouping in Location.Groupings.Where( z => z.MemberId == Id ) )
                grouping.MemberId = newGuid;

            // MasterGroups and SceneStates are snapshotted with ToList. SceneStates filters on
            // TargetId == Id, so changing TargetId while iterating the live query would change the
            // sequence being read. If MasterGroupsCached is set, the cached snapshot is the set
            // updated here.
            foreach ( var group in MasterGroups.ToList() )
            {
                group.GroupIds.Remove( Id );
                group.GroupIds.Add( newGuid );
            }

            foreach ( var state in SceneStates.ToList() )
                state.TargetId = newGuid;

            // Id is replaced only after the rewrites. Because GetHashCode hashes Id, the hash code
            // changes at this step.
            Id        = newGuid;
            // Both timestamps are reset, so the recreated dimmer reads as newly created.
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }

        #endregion
    }
}
