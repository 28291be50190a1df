using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Represents a Room
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Room : UpdatableItem, ISyncable, ILocatable
    {
        /// <summary>
        /// Type tag returned by GetIdentifier.
        /// </summary>
        public const String Identifier = "Room";

        /// <summary>
        /// Object name
        /// </summary>
        [JsonProperty("nickname", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Name { get; set; }

        /// <summary>
        /// Position of room on level X axis
        /// </summary>
        [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_X { get; set; }

        /// <summary>
        /// Position of room on level Y axis
        /// </summary>
        [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_Y { get; set; }

        /// <summary>
        /// The <see cref="Level"/> where this room is located
        /// </summary>
        [JsonIgnore]
        public Level Level
        {
            get
            {
                // Null when there is no Location or no level matches LevelId, which includes
                // LevelId being Guid.Empty.
                return (this.Location == null) ? null : this.Location.Levels.Where<Level>(us => us.Id == this.LevelId).FirstOrDefault<Level>();
            }

            set
            {
                // Assigning null clears the link to Guid.Empty.
                this.LevelId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The Id of the Level that contains this Room
        /// </summary>
        [JsonProperty("level_id")]
        public virtual Guid LevelId { get; set; }

        /// <summary>
        /// The Location Entity that owns this Room
        /// </summary>
        [JsonProperty("location")]
        public virtual Location Location { get; set; }

        /// <summary>
        /// The Device Entities that belong to this Room
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<Device> Devices
        {
            get
            {
                if (this.Location == null)
                {
                    return new HashSet<Device>();
                }
                // Filters on this.Id when enumerated, so the result follows later Id changes.
                return this.Location.ProvisionedDevices.Where<Device>(ut => ut.RoomId == this.Id);
            }
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        [JsonConstructor]
        internal Room() { }

        /// <summary>
        /// Constructs a Room
        /// </summary>
        public Room(Location location)
        {
            // Registers this Room with the location, so location must not be null.
            location.AddAssociation<Room>(this);
        }

        /// <summary>
        /// Get the type identifier for Rooms
        /// </summary>
        public string GetIdentifier
        {
            get
            {
                return Room.Identifier;
            }
        }

        /// <summary>
        /// Returns a default name if none exists
        /// </summary>
        public string GenerateDefaultName()
        {
            // When Name is null, returns a name built from position and level, e.g. X 2, Y 3 on
            // level "Ground" gives "Room 2 3 in Ground". This path needs Level to resolve. Any
            // non-null Name, including "", is returned unchanged.
            if (this.Name == null)
            {
                if (Name != "")
                {
                    return "Room " + this.Position_X.ToString() + " " + this.Position_Y.ToString() + " in " + this.Level.Name;
                }
                return Name;
            }

            return Name;
        }

        /// <summary>
        /// Recreates a new Id
        /// </summary>
        public override void Recreate()
        {
            Guid newRoomId = GuidComb.Gen();
            // Devices is taken into a list before Id changes, since the lazy filter on this.Id
            // would otherwise no longer match them.
            foreach (Device d in this.Devices.ToList<Device>())
            {
                d.RoomId = newRoomId;
            }

            this.Id = newRoomId;

            this.createdAt = ServerTime.Now;
            this.updatedAt = ServerTime.Now;
        }
    }
}
