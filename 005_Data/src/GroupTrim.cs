/*
 * Low and high trim values tied to one lighting group by its id, where two trims are equal only
 * when all three values match.
 */
using Newtonsoft.Json;
using System;

public class GroupTrim
{
    private Guid groupId;
    [JsonProperty("group_id")]
    public Guid GroupId
    {
        get { return groupId; }
        set { groupId = value; }
    }

    private int lowTrim;
    [JsonProperty("low_trim")]
    public int LowTrim
    {
        get { return lowTrim; }
        set { lowTrim = value; }
    }
    private int highTrim;
    [JsonProperty("high_trim")]
    public int HighTrim
    {
        get { return highTrim; }
        set { highTrim = value; }
    }

    /// <summary>
    /// Takes only the group's id; both trims start at zero.
    /// </summary>
    public GroupTrim(LightingGroup group)
    {
        GroupId = group.Id;
    }

    public GroupTrim()
    {
    }

    /// <summary>
    /// Hashing by GroupId alone stays consistent with Equals, because equal instances always share
    /// a GroupId.
    /// </summary>
    public override int GetHashCode()
    {
        return GroupId.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (!(obj is GroupTrim))
            return false;
        GroupTrim other = obj as GroupTrim;
        return other.GroupId == GroupId && other.LowTrim == LowTrim && other.HighTrim == HighTrim;
    }
}
