/*
 * Represents one membership row that links a LightingGroup, by GroupId, to a member recorded as
 * MemberId plus a MemberType string. Each typed constructor fixes that string and registers the
 * row with the group's Project when one is set. Only members marked JsonProperty are serialized,
 * and the group object itself is looked up on demand from Location.Groups.
 */
using Oblania.Controller;
using Oblania.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
public class Group : Entity, IEntity, ICanUpdate
{
    public const String GroupKind = "Grouping";

    private Guid _group_id;
    private string _member_type;
    private Guid _member_id;
    private Project _location;

    [JsonIgnore]
    public virtual LightingGroup GroupMember
    {
        get
        {
            // Searches Location.Groups linearly by GroupId; returns null when Location is unset or
            // nothing matches.
            if (Location == null) return null;
            return Location.Groups.Where(p => p.Id == GroupId).FirstOrDefault();
        }
        set
        {
            GroupId = value == null ? Guid.Empty : value.Id;
        }
    }
    [JsonProperty("group_id",  NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid GroupId
    {
        get { return _group_id; }
        set { _group_id = value; }
    }

    [JsonProperty("member_type")]
    public virtual String MemberType
    {
        get { return _member_type; }
        set { _member_type = value; }
    }

    [JsonProperty("member_id")]
    public virtual Guid MemberId
    {
        get { return _member_id; }
        set { _member_id = value; }
    }

    [JsonProperty("location")]
    public virtual Project Location
    {
        get { return _location; }
        set { _location = value; }
    }

    [JsonConstructor]
    public Group()
    {
    }

    /// <summary>
    /// Copies the member Id and type from e but takes the group and location from g; e itself stays
    /// registered where it was.
    /// </summary>
    public Group(LightingGroup g, Group e)
    {
        this.GroupId = g.Id;
        this.MemberId = e.MemberId;
        this.MemberType = e.MemberType;
        this.Location = g.Location;
        // In each constructor, a group without a Location yields a row registered nowhere, and
        // RemoveFromLocation on that row throws because Location is null.
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public Group(LightingGroup g, Emitter s)
    {
        this.GroupId = g.Id;
        this.MemberId = s.Id;
        this.MemberType = "Scene";
        this.Location = g.Location;
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public Group(LightingGroup g, AnalogOutputDevice d)
    {
        this.GroupId = g.Id;
        this.MemberId = d.Id;
        this.MemberType = "Device";
        this.Location = g.Location;
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public Group(LightingGroup g, Dimmer l)
    {
        this.GroupId = g.Id;
        this.MemberId = l.Id;
        this.MemberType = "Lamp";
        this.Location = g.Location;
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public Group(LightingGroup g, DmxOutFixture f)
    {
        this.GroupId = g.Id;
        this.MemberId = f.Id;
        this.MemberType = "Fixture";
        this.Location = g.Location;
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public Group(LightingGroup g, LightingGroup g2)
    {
        this.GroupId = g.Id;
        this.MemberId = g2.Id;
        this.MemberType = "Group";
        this.Location = g.Location;
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public Group(LightingGroup g, Keypad b)
    {
        this.GroupId = g.Id;
        this.MemberId = b.Id;
        this.MemberType = "Bulb";
        this.Location = g.Location;
        if (Location != null)
            Location.AddChild<Group>(this);
    }

    public void RemoveFromLocation()
    {
        // Requires a non-null Location; clearing it afterwards means a second call throws
        // NullReferenceException.
        Location.RemoveChild<Group>(this);
        Location = null;
    }

    public static void deleteMemberFromAllGroups(Project loc, ContentTarget member)
    {
        // Matches on MemberId only, ignoring MemberType, and copies the matches into a list first
        // so removing rows does not disturb the sequence being looped over.
        List<Group> memberships_to_delete = loc.Groupings.Where(m => m.MemberId == member.Id).ToList();
        foreach(Group m in memberships_to_delete)
        {
            m.RemoveFromLocation();
        }
    }

    /// <summary>
    /// Not marked JsonProperty, so under opt-in serialization this name is never written to JSON.
    /// </summary>
    public virtual String GroupKindName
    {
        get
        {
            return "grouping";
        }
    }
}
