/*
 * A base trigger entity owned by a Project, which is serialized as "location". Its Kind is not
 * serialized, and subclasses override TypeIdentifier.
 */
using Newtonsoft.Json;

// Base trigger entity belonging to a project
public class Trigger : Entity, IEntity, ICanUpdate
{
    public const string TypeName = "Trigger";

    private TriggerKind kind;
    [JsonIgnore]
    public virtual TriggerKind Kind
    {
        get { return kind; }
        set { kind = value; }
    }

    private Project site;
    [JsonProperty("location")]
    public virtual Project Site
    {
        get { return site; }
        set { site = value; }
    }

    public virtual string TypeIdentifier
    {
        get { return StringTable.GetString(12669); }
    }

    /// <summary>
    /// Numbering starts at 1, so a trigger whose Kind is never set holds 0, which matches no named
    /// member.
    /// </summary>
    public enum TriggerKind
    {
        Option1 = 1,
        Option2,
        Option3,
        Option4,
        Option5,
        Option6
    }
}
