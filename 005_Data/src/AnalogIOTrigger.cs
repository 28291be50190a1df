/*
 * A trigger that ties a project-owned trigger to one analog output device configuration and one
 * scene. It stores only their Guids and looks up the objects through the owning Project (Site) on
 * each read. The Options and Configuration setters store the given object's Id, or Guid.Empty for
 * null. Their getters return null when Site is unset or nothing matches. The public constructor
 * registers the trigger with the project and sets Site, CreateScene relies on Site being set, and
 * Detach reverses the registration.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

// Trigger bound to an analog IO configuration and a scene
public class AnalogIOTrigger : Trigger, IDeviceConfig, IEntity
{
    public const string TypeName = "AnalogIOTrigger";

    private string name;
    [JsonProperty("name")]
    public virtual string Name
    {
        get { return name; }
        set { name = value; }
    }

    private MasterGroup group;
    [JsonIgnore]
    public MasterGroup Group
    {
        get { return group; }
        set { group = value; }
    }

    private int triggerNumber;
    [JsonProperty("trigger_number")]
    public virtual int TriggerNumber
    {
        get { return triggerNumber; }
        set { triggerNumber = value; }
    }

    /// <summary>
    /// Looked up in Site.scenesById on every read rather than cached, so it returns null when Site
    /// is unset or SceneId (including Guid.Empty) has no entry; only scene_id is serialized.
    /// </summary>
    [JsonIgnore]
    public virtual Scene Options
    {
        get
        {
            Scene scene = null;
            if (Site != null)
            {
                Site.scenesById.TryGetValue(SceneId, out scene);
            }
            return scene;
        }
        set { SceneId = null != value ? value.Id : Guid.Empty; }
    }

    private System.Guid sceneId;
    [JsonProperty("scene_id")]
    public virtual System.Guid SceneId // A reference to the UUID of the Scene pointed to
    {
        get { return sceneId; }
        set { sceneId = value; }
    }

    /// <summary>
    /// Linear scan of Site.AnalogIoConfigurations for the first device whose Id equals
    /// AnalogIoConfigurationId; null when Site is unset or no device matches.
    /// </summary>
    [JsonIgnore]
    public virtual AnalogOutputDevice Configuration
    {
        get
        {
            if (null == Site)
            {
                return null;
            }

            return Site.AnalogIoConfigurations.Where(MatchesConfiguration).FirstOrDefault();
        }
        set { AnalogIoConfigurationId = null != value ? value.Id : Guid.Empty; }
    }

    private System.Guid analogIoConfigurationId;
    [JsonProperty("analog_io_configuration_id")]
    public System.Guid AnalogIoConfigurationId // A reference to the UUID of the AnalogOutputDevice pointed to
    {
        get { return analogIoConfigurationId; }
        set { analogIoConfigurationId = value; }
    }

    public enum TriggerContentType
    {
        Content0,
        Content1,
        Content2
    }

    private TriggerContentType contentType;
    [JsonProperty("trigger_content_type", NullValueHandling = NullValueHandling.Ignore)]
    public TriggerContentType ContentType
    {
        get { return contentType; }
        set { contentType = value; }
    }

    double initFadeTime;
    [JsonProperty("trigger_init_fade_time", NullValueHandling = NullValueHandling.Ignore)]
    public double InitFadeTime
    {
        get { return initFadeTime; }
        set { initFadeTime = value; }
    }

    /// <summary>
    /// Used by deserialization: sets Kind only, leaving Site null and InitFadeTime at 0 unless the
    /// JSON supplies values, so both lookups return null until Site is assigned.
    /// </summary>
    [JsonConstructor]
    internal AnalogIOTrigger()
    {
        Kind = TriggerKind.Option5;
    }

    public AnalogIOTrigger(Project project)
    {
        Kind = TriggerKind.Option5;
        project.AddChild(this);
        Site = project;
        InitFadeTime = 2.0;
    }

    public override string TypeIdentifier
    {
        get { return StringTable.GetString(12661); }
    }

    /// <summary>
    /// The Options setter only records the new scene's Id, and each later Options read resolves
    /// SceneId through Site.scenesById, so the LogicalId, SceneType and Name writes land on the new
    /// scene only when it is present in that dictionary.
    /// </summary>
    public void CreateScene()
    {
        Options = new Scene(Site);
        Options.LogicalId = Site.NextSceneIndex();
        Options.SceneType = Scene.SceneMode.Branching;
        Options.Name = StringTable.GetString(12645);
    }

    /// <summary>
    /// After this, Options and Configuration return null, while SceneId and AnalogIoConfigurationId
    /// keep their values.
    /// </summary>
    public void Detach()
    {
        Site.RemoveChild(this);
        Site = null;
    }

    /// <summary>
    /// Predicate for Configuration; an unset Guid.Empty id matches only a device whose Id is also
    /// Guid.Empty.
    /// </summary>
    private bool MatchesConfiguration(AnalogOutputDevice configuration)
    {
        return configuration.Id == AnalogIoConfigurationId;
    }
}
