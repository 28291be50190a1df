/*
 * Groups content targets by storing only their ids in GroupIds and resolving them against the
 * owning Project's CommandableItems on each read. Derived views expand the lighting-group members
 * into their children, devices and components. Other project records (keypads, satellites,
 * buttons, time-trigger entries, analog configurations) refer to a group by its Id. Reset rewrites
 * that Id in all of them before replacing its own. HasActiveOutput checks a time-trigger entry's
 * scenes against the group's lighting groups.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Collections.Generic;

[JsonObject(MemberSerialization.OptIn)]
public class MasterGroup : Entity, IEntity, ICanUpdate
{
    public const string GroupTypeKey = "MasterGroup";


    [JsonProperty("logical_address", NullValueHandling = NullValueHandling.Ignore)]
    public virtual ushort LogicalAddress { get; set; }

    [JsonIgnore]
    public virtual IEnumerable<ContentTarget> Members
    {
        get
        {
            // Returns an empty set when there is no Location or no ids; ids with no matching item
            // are skipped silently.
            if (Location == null || GroupIds == null || GroupIds.Count == 0)
            {
                return new HashSet<ContentTarget>();
            }
            return Location.CommandableItems.Where(q => GroupIds.Contains(q.Id));
        }
        set {
            // Replaces the whole id set rather than merging into it.
            GroupIds = new HashSet<Guid>(value.Select(q => q.Id));
        }
    }

    public virtual IEnumerable<LightingGroup> NestedMembers
    {
        get
        {
            var blocksOfGroups = Members.OfType<LightingGroup>();
            return blocksOfGroups.SelectMany(q => q.Children);
        }
    }

    [JsonIgnore]
    public virtual IEnumerable<Emitter> Commands
    {
        get
        {
            var q = Members.Where(n => n is LightingGroup).SelectMany(n => (n as LightingGroup).AllDevices);
            // Distinct drops a device reached through more than one lighting group.
            return q.Distinct();
        }
    }

    [JsonIgnore]
    public virtual IEnumerable<ContentTarget> ReferencedMembers
    {
        get
        {
            var blocksOfGroups = Members.OfType<LightingGroup>();
            var q = blocksOfGroups.SelectMany(b => b.AllComponents).Distinct();
            return q;
        }
    }

    [JsonProperty("group_ids", NullValueHandling = NullValueHandling.Ignore)]
    public HashSet<Guid> GroupIds { get; set; }

    [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Project Location { get; set; }

    [JsonIgnore]
    public IEnumerable<Keypad> LinkedTriggers {
        get {
            var trigger_set = Location == null ? new HashSet<Keypad>() :
                Location.Keypads.Where(q => q.MasterGroupId == this.Id);
            return trigger_set;
        }
    }

    [JsonConstructor]
    internal MasterGroup()
    {
        // Creates the set before deserialisation fills it, so GroupIds stays non-null when the
        // JSON omits or nulls group_ids.
        GroupIds = new HashSet<Guid>();
    }

    public MasterGroup(Project l)
    {
        GroupIds = new HashSet<Guid>();
        l.AddChild(this);
    }

    public MasterGroup(ushort addr, Project l)
    {
        LogicalAddress = addr;
        l.AddChild(this);
        GroupIds = new HashSet<Guid>();
    }

    public string DisplayName
    {
        get
        {
            return StringTable.Get(15950);
        }
    }

    public void AddMember(ContentTarget qad)
    {
        // Adding an item already present leaves a single id, since GroupIds is a set.
        GroupIds.Add(qad.Id);
    }

    public void AddMembers(IEnumerable<ContentTarget> qqds)
    {
        foreach (var item in qqds)
        {
            AddMember(item);
        }
    }

    public void RemoveMember(ContentTarget qad)
    {
        GroupIds.Remove(qad.Id);
    }

    public void RemoveMembers(IEnumerable<ContentTarget> qqds)
    {
        foreach (var item in qqds)
        {
            RemoveMember(item);
        }
    }

    public void ClearMembers()
    {
        // The snapshot is taken first because RemoveMember changes GroupIds, which Members filters
        // on. Only ids that resolve to an item in Location are removed; without a Location nothing
        // is removed.
        RemoveMembers(Members.ToList());
    }

    public override void Reset()
    {
        Guid new_guid = GuidFactory.NewGuid();
        // Every reference is rewritten while Id still holds the old value, because each filter
        // compares against this.Id. With no Location, only Id and the timestamps change.
        foreach (var q in LinkedTriggers.ToList())
        {
            q.MasterGroupId = new_guid;
        }
        if (this.Location != null) {
            foreach (var q in this.Location.Satellites.Where(s => s.PrimaryMasterGroupId == this.Id).ToList()) {
                q.PrimaryMasterGroupId = new_guid;
            }
            foreach (var q in this.Location.Satellites.Where(s => s.SecondaryMasterGroupId == this.Id).ToList()) {
                q.SecondaryMasterGroupId = new_guid;
            }
            foreach (var q in this.Location.KeypadButtons.Where(b => b.MasterGroupId == this.Id)) {
                q.MasterGroupId = new_guid;
            }
            foreach (var q in this.Location.TimeTriggerEntries.Where(t => t.MasterGroupId == this.Id)) {
                q.MasterGroupId = new_guid;
            }
            foreach (var q in this.Location.AnalogIoConfigurations.Where(a => a.MasterGroupId == this.Id)) {
                q.MasterGroupId = new_guid;
            }
        }
        Id = new_guid;
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    public bool HasActiveOutput(TimeTriggerEntry entry)
    {
        Scene[] scenes = entry.OwnedAssignments
            .Where(q => q.Options != null)
            .Select(q => q.Options)
            .ToArray();
        // Union merges the nested lighting groups with the direct ones and drops repeats. The
        // first enabled light state in any scene for any group returns true; no scenes or no
        // groups gives false.
        foreach (var group in NestedMembers.Union(Members.OfType<LightingGroup>()).ToArray())
        {
            foreach (var scene in scenes)
            {
                LightState state = scene.GetLightState(group);
                if (state != null && state.IsEnabled)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public virtual void Detach()
    {
        // Does nothing when already detached, so a second call has no effect.
        if (Location != null) {
            Location.RemoveChild(this);
            Location = null;
        }
    }
}
