/*
 * DmxTrigger holds DMX listening settings (profile, start channel, and the brightness-override and
 * always-apply flags) that Json.NET serializes. The content target and satellite are stored only
 * as Guids, and the object-typed properties look those Guids up in the owning Site on every read,
 * returning null when Site is unset or nothing matches. The public constructor registers the
 * trigger with a project, and Detach undoes that registration.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

public class DmxTrigger : Trigger
{
    #region Data Elements
    public const String TypeTag = "DMXTrigger";

    private int dmxProfile;
    private int dmxChannel;
    private bool brightnessOverride = false;
    private bool alwaysApplyScene = false;
    /// <summary>
    /// Backs ContentTargetId; Guid.Empty stands for no content target.
    /// </summary>
    private Guid dmxSceneId = Guid.Empty;
    private Guid satelliteId = Guid.Empty;

    /// <summary>
    /// The DMX Profile to start listening on
    /// </summary>
    [JsonProperty("profile")]
    public virtual int Profile
    {
        get { return dmxProfile; }
        set { dmxProfile = value; }
    }

    /// <summary>
    /// The DMX Channel to start listening on
    /// </summary>
    [JsonProperty("start_channel")]
    public virtual int StartChannel
    {
        get { return dmxChannel; }
        set { dmxChannel = value; }
    }

    [JsonProperty("brightness_override_enable")]
    public virtual bool BrightnessOverrideEnabled
    {
        get { return brightnessOverride; }
        set { brightnessOverride = value; }
    }

    [JsonProperty("always_apply_enable")]
    public virtual bool AlwaysApplyEnabled
    {
        get { return alwaysApplyScene; }
        set { alwaysApplyScene = value; }
    }

    /// <summary>
    /// Gets or sets the content to load when the event is triggered
    /// </summary>
    [JsonIgnoreAttribute]
    public ContentTarget ContentTarget
    {
        get
        {
            if (Site == null)
            {
                return null;
            }

            // Scans CommandableItems on every read and takes the first item whose Id matches, so
            // it returns null when no item matches.
            return Site.CommandableItems.Where(a => a.Id == ContentTargetId).FirstOrDefault();
        }
        set
        {
            // Assigning null stores Guid.Empty, so later reads find no target.
            ContentTargetId = (value == null) ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Content Target
    /// </summary>
    [JsonProperty("content_target_id")]
    public virtual Guid ContentTargetId
    {
        get { return dmxSceneId; }
        set { dmxSceneId = value; }
    }

    /// <summary>
    /// Gets or sets the satellite of this trigger
    /// </summary>
    [JsonIgnoreAttribute]
    public SatelliteDevice Satellite
    {
        get
        {
            SatelliteDevice ret = null;

            if (Site != null)
            {
                // TryGetValue leaves ret null when SatelliteId is not a key, so an unknown id
                // reads as null.
                Site.satellitesById.TryGetValue(SatelliteId, out ret);
            }
            return ret;
        }
        set
        {
            SatelliteId = (value == null) ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Satellite
    /// </summary>
    [JsonProperty("satellite_id")]
    public virtual Guid SatelliteId
    {
        get { return satelliteId; }
        set { satelliteId = value; }
    }
    #endregion

    /// <summary>
    /// Json.NET uses this constructor; it sets Kind but does not register with a project.
    /// </summary>
    [JsonConstructorAttribute]
    internal DmxTrigger()
    {
        Kind = Trigger.TriggerKind.Option4;
    }

    public DmxTrigger(Project project)
    {
        Kind = Trigger.TriggerKind.Option4;
        BrightnessOverrideEnabled = false;
        AlwaysApplyEnabled = false;
        // Registration runs after the defaults are set, so the project receives a fully
        // initialised trigger.
        project.AddChild<DmxTrigger>(this);
    }

    /// <summary>
    /// Gets the type identifier of this trigger
    /// </summary>
    public override string TypeIdentifier
    {
        get
        {
            return StringTable.Get(16144);
        }
    }

    /// <summary>
    /// Has the same effect as assigning null to ContentTarget.
    /// </summary>
    public void ClearContentTarget()
    {
        this.ContentTargetId = Guid.Empty;
    }

    public void Detach()
    {
        if (Site != null)
        {
            // Removal happens only when attached; SatelliteId and Site are cleared either way,
            // while ContentTargetId is kept.
            Site.RemoveChild<DmxTrigger>(this);
        }
        this.SatelliteId = Guid.Empty;
        Site = null;
    }
}
