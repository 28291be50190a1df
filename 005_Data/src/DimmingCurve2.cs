/*
 * A dimming curve entity that holds numeric ids and a content Guid. It stores no list of users.
 * Instead, it finds the emitters and lighting groups on it by scanning Site's collections for a
 * DimmingCurveId equal to its own Id. Membership is therefore derived fresh on every read, and
 * Reset moves all current users to a new Id so the links survive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

// Dimming curve referenced by emitters and lighting groups
[JsonObject(MemberSerialization.OptIn)]
public class DimmingCurve2 : Entity, IEntity, ICanUpdate
{
    public const string TypeName = "DimmingCurve";

    private int dimId;
    [JsonProperty("dim_id")]
    public virtual int DimId
    {
        get { return dimId; }
        set { dimId = value; }
    }

    private int dtwId;
    [JsonProperty("dtw_id")]
    public virtual int DtwId
    {
        get { return dtwId; }
        set { dtwId = value; }
    }

    private int dimCurveId;
    [JsonProperty("dim_curve_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int DimCurveId
    {
        get { return dimCurveId; }
        set { dimCurveId = value; }
    }

    private System.Guid contentId;
    [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual System.Guid ContentId
    {
        get { return contentId; }
        set { contentId = value; }
    }

    private Project site;
    [JsonProperty("location")]
    public Project Site
    {
        get { return site; }
        set { site = value; }
    }

    /// <summary>
    /// A deferred Where query, re-evaluated on each enumeration against the current Id; an empty
    /// set when Site is unset.
    /// </summary>
    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<Emitter> DimmingLoads
    {
        get
        {
            if (Site == null)
            {
                return new HashSet<Emitter>();
            }
            return Site.Emitters.Where(IsEmitterOnCurve);
        }
    }

    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<LightingGroup> DimmableDevices
    {
        get
        {
            if (Site == null)
            {
                return new HashSet<LightingGroup>();
            }
            return Site.Groups.Where(IsGroupOnCurve);
        }
    }

    [JsonConstructor]
    internal DimmingCurve2()
    {
    }

    /// <summary>
    /// Registers the curve with the project but does not set Site, so DimmingLoads and
    /// DimmableDevices stay empty until Site is assigned.
    /// </summary>
    public DimmingCurve2(Project project)
    {
        project.AddChild(this);
    }

    public string TypeIdentifier
    {
        get { return StringTable.GetString(12560); }
    }

    /// <summary>
    /// Both user lists are snapshotted with ToList before rewriting, and Id changes only after the
    /// loops, because the predicates compare against the old Id; assigning Id first would make both
    /// queries find nothing and orphan every user.
    /// </summary>
    public override void Reset()
    {
        Guid newId = GuidFactory.NewGuid();

        foreach (Emitter emitter in DimmingLoads.ToList())
        {
            emitter.DimmingCurveId = newId;
        }
        foreach (LightingGroup group in DimmableDevices.ToList())
        {
            group.DimmingCurveId = newId;
        }

        Id = newId;

        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    bool IsEmitterOnCurve(Emitter emitter)
    {
        return emitter.DimmingCurveId == Id;
    }

    bool IsGroupOnCurve(LightingGroup group)
    {
        return group.DimmingCurveId == Id;
    }
}
