/*
 * A DMX output fixture that stores its satellite link by Guid. It finds the lighting groups it
 * drives through Group records in its Parent project whose member type and id point at it. Items
 * returns those groups unless SetFixtures has pinned an explicit collection. AllFixtures widens
 * Items with each group's Descendants. Reset gives the fixture a new Id and rewrites every
 * grouping, master group, light state and trigger that referred to the old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Helpers;
using Newtonsoft.Json;

// DMX output fixture bound to a satellite and referenced by lighting groups
public class DmxOutFixture : ContentTarget, INamedRecord, IAuditable, IEntity, IItemCollection
{
    public const string TypeName = "DMXOutFixture";

    private DmxFixtureTypes profile;
    [JsonProperty("profile")]
    public virtual DmxFixtureTypes Profile
    {
        get { return profile; }
        set { profile = value; }
    }

    private ushort dmxSlot;
    [JsonProperty("dmx_slot")]
    public virtual ushort DmxSlot
    {
        get { return dmxSlot; }
        set { dmxSlot = value; }
    }

    private ushort oblaniaChannel;
    [JsonProperty("oblania_channel")]
    public virtual ushort OblaniaChannel
    {
        get { return oblaniaChannel; }
        set { oblaniaChannel = value; }
    }

    /// <summary>
    /// Looked up in Parent.satellitesById on each read; null when Parent is unset or SatelliteId
    /// has no entry.
    /// </summary>
    [JsonIgnore]
    public virtual SatelliteDevice SatelliteLink
    {
        get
        {
            SatelliteDevice satellite = null;
            if (Parent != null)
            {
                Parent.satellitesById.TryGetValue(SatelliteId, out satellite);
            }
            return satellite;
        }
        set { SatelliteId = null != value ? value.Id : Guid.Empty; }
    }

    private System.Guid satelliteId;
    [JsonProperty("satellite_id")]
    public System.Guid SatelliteId
    {
        get { return satelliteId; }
        set { satelliteId = value; }
    }

    /// <summary>
    /// ClearFixtures only clears the flag, so fixedItems keeps its reference until the next
    /// SetFixtures replaces it.
    /// </summary>
    IEnumerable<LightingGroup> fixedItems;
    bool useFixedItems;
    /// <summary>
    /// Calling this causes <code>Items</code> to always return the given
    /// fixtures until <code>ClearFixtures</code> is called
    /// </summary>
    public void SetFixtures(IEnumerable<LightingGroup> fixtures)
    {
        fixedItems = fixtures;
        useFixedItems = true;
    }

    public void ClearFixtures()
    {
        useFixedItems = false;
    }

    /// <summary>
    /// A pinned collection is returned as stored, with no filtering; otherwise the fixture's own
    /// groupings are mapped to GroupMember and groupings with no member are dropped. Empty when
    /// Parent is unset.
    /// </summary>
    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<LightingGroup> Items
    {
        get
        {
            if (useFixedItems)
            {
                return fixedItems;
            }

            if (Parent == null)
            {
                return new HashSet<LightingGroup>();
            }
            return Parent.Groupings.Where(IsOwnGrouping).Select(GetMember).Where(IsNotNull);
        }
    }

    /// <summary>
    /// Set semantics remove duplicates: with Items {A, B} where both A and B have Descendants {C},
    /// the result is {A, B, C}.
    /// </summary>
    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<LightingGroup> AllFixtures
    {
        get
        {
            // Start from the directly referenced groups
            HashSet<LightingGroup> directGroups = new HashSet<LightingGroup>(Items);
            // Make a copy so we can foreach the group collection
            HashSet<LightingGroup> allGroups = new HashSet<LightingGroup>(directGroups);
            foreach (LightingGroup group in directGroups)
            {
                allGroups.UnionWith(group.Descendants);
            }
            return allGroups;
        }
    }

    /// <summary>
    /// Deserialization path: sets Kind only, without joining a group or project.
    /// </summary>
    [JsonConstructor]
    internal DmxOutFixture()
    {
        Kind = ScheduleKind.Monthly;
    }

    /// <summary>
    /// When the project has a FirstGroup, the fixture is added to it as an emitter before being
    /// registered with the project; Parent is not assigned here.
    /// </summary>
    public DmxOutFixture(Project project)
    {
        Kind = ScheduleKind.Monthly;

        if (null != project.FirstGroup)
        {
            project.FirstGroup.AddEmitter(this);
        }
        project.AddChild(this);
    }

    public override string Kind2
    {
        get { return StringTable.GetString(9800); }
    }

    /// <summary>
    /// Every collection is rewritten before Id changes, because ReferencesThis and the other
    /// lookups match on the old Id. ReferencesThis checks MemberId alone, not MemberType, so any
    /// grouping holding the old Id is moved. Master groups drop the old id and then add the new
    /// one.
    /// </summary>
    public override void Reset()
    {
        Guid newId = GuidFactory.NewGuid();

        foreach (Group grouping in Parent.Groupings.Where(ReferencesThis))
        {
            grouping.MemberId = newId;
        }
        foreach (MasterGroup masterGroup in Scenes.ToList())
        {
            masterGroup.GroupIds.Remove(Id);
            masterGroup.GroupIds.Add(newId);
        }
        foreach (LightState state in Lights.ToList())
        {
            state.ContentTargetId = newId;
        }
        foreach (DmxTrigger trigger in Sensors.ToList())
        {
            trigger.ContentTargetId = newId;
        }

        Id = newId;

        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    /// <summary>
    /// Requires the member type to be the same StringTable text that Kind2 returns, as well as a
    /// matching MemberId.
    /// </summary>
    bool IsOwnGrouping(Group grouping)
    {
        return grouping.MemberType == StringTable.GetString(9800) && grouping.MemberId == Id;
    }

    static LightingGroup GetMember(Group grouping)
    {
        return grouping.GroupMember;
    }

    /// <summary>
    /// Filters out groupings whose GroupMember resolved to null.
    /// </summary>
    static bool IsNotNull(LightingGroup group)
    {
        return !(group == null);
    }

    bool ReferencesThis(Group grouping)
    {
        return grouping.MemberId == Id;
    }
}
