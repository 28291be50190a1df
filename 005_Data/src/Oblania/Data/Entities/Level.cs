/*
 * Models one floor level, with its number, name, position and rotation synced as JSON and a
 * background image kept out of JSON. The level does not store its devices, groups or rooms. Each
 * is found by filtering the owning Location's collections for items whose LevelId equals this
 * level's Id. Recreate gives the level a new Id and moves those items with it.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Utils;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
	/// <summary>
	/// OptIn means only members marked JsonProperty are written or read, so the image and the
	/// derived collections stay out of the payload.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
    public class Level : UpdatableItem, ISyncable, ILocatable
	{
        public const string Identifier = "Level";

        private int _levelNumber;
        private string _name;
        private double _positionX;
        private double _positionY;
        private double _rotationAngle;
        private Location _location;
        private byte[] _backgroundImage;

        [JsonProperty("level_number", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int LevelNumber
        {
            get { return _levelNumber; }
            set { _levelNumber = value; }
        }

        [JsonProperty("nickname", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_X
        {
            get { return _positionX; }
            set { _positionX = value; }
        }

        [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_Y
        {
            get { return _positionY; }
            set { _positionY = value; }
        }

        [JsonProperty("rotation_angle", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double RotationAngle
        {
            get { return _rotationAngle; }
            set { _rotationAngle = value; }
        }

        [JsonProperty("location")]
        public virtual Location Location
        {
            get { return _location; }
            set { _location = value; }
        }

        [JsonIgnore]
        public virtual byte[] BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; }
        }

        [JsonIgnore]
        public IEnumerable<Device> Devices
        {
            get
            {
                // With no Location there is nothing to filter, so an empty set is returned instead
                // of null.
                if (Location == null)
                return new HashSet<Device>();

                // The query is lazy, so each enumeration re-reads the Location's devices and the
                // current Id.
                return Location.ProvisionedDevices.Where(ry => ry.LevelId == Id);
            }
        }

        [JsonIgnore]
        public IEnumerable<Group> Groups
        {
            get
            {
                if (Location == null)
                return new HashSet<Group>();

                return Location.Groups.Where(rz => rz.LevelId == Id);
            }
        }

        [JsonIgnore]
        public IEnumerable<Room> Rooms
        {
            get
            {
                if (Location == null)
                return new HashSet<Room>();

                return Location.Rooms.Where(sa => sa.LevelId == Id);
            }
        }

        public string GetIdentifier
        {
            get { return Identifier; }
        }

        /// <summary>
        /// Json.NET uses this parameterless constructor, and it does not attach the level to any
        /// Location.
        /// </summary>
        [JsonConstructor]
        internal Level()
        {}

        public Level(Location location)
        {
            // A null location throws NullReferenceException here.
            location.AddAssociation(this);
        }

        public override void Recreate()
        {
            // Children are moved to the new id before Id itself changes, because Devices, Groups
            // and Rooms filter on the current Id. Assigning Id first would make all three queries
            // empty and leave the children on the old id.
            var guid = GuidComb.Gen();
            // ToList takes a snapshot of the matches before any LevelId is changed.
            foreach (var item in Devices.ToList())
            {
                item.LevelId = guid;
            }
            foreach (var item in Groups.ToList())
            {
                item.LevelId = guid;
            }
            foreach (var item in Rooms.ToList())
            {
                item.LevelId = guid;
            }
            Id = guid;
            // Both the creation and update stamps restart, as they would for a new record.
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }
	}
}
