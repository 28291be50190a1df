/*
 * Links one member, stored as an id plus a type-name string, into a group. Each constructor copies
 * the group's id and location and then registers the link with that location through
 * AddAssociation. Delete undoes that registration, and DeleteAllTargeting removes every link
 * pointing at a given target. The group itself is stored only as GroupId and is found again
 * through Location.Groups when read.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Oblania.Controller;


namespace Oblania.Data.Entities
{
    /// <summary>
    /// Opt-in serialization writes only the members marked JsonProperty, so Group and GetIdentifier
    /// are never written.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Grouping : UpdatableItem, ISyncable, ILocatable
    {
        /// <summary>
        /// Returns null when Location is unset or no group in it has GroupId. Assigning null stores
        /// Guid.Empty.
        /// </summary>
        [JsonIgnore]
        public virtual Group Group { get {
                if (Location == null) return null;
                return Location.Groups.Where(i => i.Id == GroupId).FirstOrDefault(); } 
            set {
                GroupId = value != null ? value.Id : System.Guid.Empty;
            }
        
        }
        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid GroupId { get; set; }


        [JsonProperty("member_type")]
        public virtual string MemberType { get; set; }

        [JsonProperty("member_id")]
        public virtual Guid MemberId { get; set; }

        [JsonProperty("location")]
        public virtual Location Location { get; set; }

        /// <summary>
        /// Leaves Location null and registers nothing, which is what deserialization expects.
        /// </summary>
        [JsonConstructor]
        public Grouping() { }

        /// <summary>
        /// Copies the member id and type of an existing grouping into group g, putting the same
        /// member into another group.
        /// </summary>
        public Grouping(Group g, Grouping gr)
        {
            this.GroupId = g.Id;
            this.MemberId = gr.MemberId;
            this.MemberType = gr.MemberType;
            this.Location = g.Location;
            // A group without a location gives a grouping that is never registered. Delete on such
            // a grouping then throws.
            if (this.Location != null) 
                this.Location.AddAssociation(this);
        }

        public Grouping(Group g, Emitter e)
        {
            this.GroupId = g.Id;
            this.MemberId = e.Id;
            // Each constructor stores a fixed literal as MemberType: "Emitter",
            // "AnalogIOConfiguration", "Dimmer", "DMXOutFixture", "Group" or "Keypad".
            this.MemberType = "Emitter";
            this.Location = g.Location;
            if (this.Location != null) 
                this.Location.AddAssociation(this);
        }

        public Grouping(Group g, AnalogIoConfiguration a)
        {
            this.GroupId = g.Id;
            this.MemberId = a.Id;
            this.MemberType = "AnalogIOConfiguration";
            this.Location = g.Location;
            if (this.Location != null)
                this.Location.AddAssociation(this);
        }

        public Grouping(Group g, Dimmer d)
        {
            this.GroupId = g.Id;
            this.MemberId = d.Id;
            this.MemberType = "Dimmer";
            this.Location = g.Location;
            if (this.Location != null) 
                this.Location.AddAssociation(this);
        }


        public Grouping(Group g, DmxOutFixture dmx)
        {
            this.GroupId = g.Id;
            this.MemberId = dmx.Id;
            this.MemberType = "DMXOutFixture";
            this.Location = g.Location;
            if (this.Location != null)
                this.Location.AddAssociation(this);
        }

        public Grouping(Group containingGroup, Group memberGroup) {
            this.GroupId = containingGroup.Id;
            this.MemberId = memberGroup.Id;
            this.MemberType = "Group";
            this.Location = containingGroup.Location;
            if (this.Location != null)
                this.Location.AddAssociation(this);
        }

        public Grouping(Group containingGroup, Keypad memberKeypad) {
            this.GroupId = containingGroup.Id;
            this.MemberId = memberKeypad.Id;
            this.MemberType = "Keypad";
            this.Location = containingGroup.Location;
            if (this.Location != null)
                this.Location.AddAssociation(this);
        }

        /// <summary>
        /// Location must be set, so calling Delete a second time throws, because the first call
        /// cleared it.
        /// </summary>
        public void Delete()
        {
            this.Location.RemoveAssociation(this);
            this.Location = null;
        }
        public static void DeleteAllTargeting(Location l, ContentTarget t) {
            // Matches only on MemberId, whatever the MemberType. ToList copies the matches first,
            // so the loop walks a fixed list while each Delete calls RemoveAssociation on the
            // location.
            var groupingsToTarget = l.Groupings.Where(j => j.MemberId == t.Id).ToList();
            foreach (var g in groupingsToTarget) {
                g.Delete();
            }
        }

        public const string Identifier = "Grouping";

        public virtual string GetIdentifier {
            get {
                return Grouping.Identifier;
            }
        }
    }
}
