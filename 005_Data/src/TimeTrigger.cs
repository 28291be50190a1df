using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// A trigger that fires a scene at a set or astronomical time; both constructors set Kind to
/// Option1.
/// </summary>
public class TimeTrigger : Trigger, IDeviceConfig, IEntity
{
    #region Data Elements
    public const String TypeTag = "TimeTrigger";

    #region Variable Declarations
    private int mLoopTime;
    private int mLoopStart;
    private int mLoopOffset;
    private int mLoopEnd;
    private String mTimeStringValue;
    private PhotocellMode mAstronomicalSetting;
    private OutputMode mTimeTriggerType;
    private string mAstroOffsetValue;
    private Guid mTimeTriggerEntry = Guid.Empty;
    private Guid mSceneId = Guid.Empty;
    private Guid devCon = Guid.Empty;
    #endregion

    [JsonConstructorAttribute]
    internal TimeTrigger()
    {
        // The deserializer uses this constructor, so Kind does not depend on the JSON content.
        Kind = Trigger.TriggerKind.Option1;
    }

    public TimeTrigger(Project project)
    {
        Kind = Trigger.TriggerKind.Option1;
        // The project must not be null; the new trigger is added to it at once.
        project.AddChild<TimeTrigger>(this);
    }

    /// <summary>
    /// Gets or sets the period in which the event will load itself again...
    /// </summary>
    [JsonProperty("loop_time")]
    public virtual int LoopTime
    {
        get { return mLoopTime; }
        set { mLoopTime = value; }
    }

    /// <summary>
    /// Gets or sets the event loops starting point
    /// </summary>
    [JsonProperty("loop_start")]
    public virtual int LoopStart
    {
        get { return mLoopStart; }
        set { mLoopStart = value; }
    }

    /// <summary>
    /// Gets or sets the event loops offset
    /// </summary>
    [JsonProperty("loop_offset")]
    public virtual int LoopOffset
    {
        get { return mLoopOffset; }
        set { mLoopOffset = value; }
    }

    /// <summary>
    /// Gets or sets the event loops end point
    /// </summary>
    [JsonProperty("loop_end")]
    public virtual int LoopEnd
    {
        get { return mLoopEnd; }
        set { mLoopEnd = value; }
    }

    /// <summary>
    /// Gets or sets the value signifying when the timer event should trigger
    /// </summary>
    [JsonProperty("manual_time")]
    public virtual String ManualTime
    {
        get { return mTimeStringValue; }
        set { mTimeStringValue = value; }
    }

    /// <summary>
    /// Gets or sets the Astronomical setting value signifying when the timer event should trigger
    /// </summary>
    [JsonProperty("astronomical_setting")]
    public virtual PhotocellMode AstronomicalSetting
    {
        get { return mAstronomicalSetting; }
        set { mAstronomicalSetting = value; }
    }

    /// <summary>
    /// Gets or sets the type of the time trigger
    /// </summary>
    [JsonProperty("time_trigger_type")]
    public virtual OutputMode TimeTriggerType
    {
        get { return mTimeTriggerType; }
        set { mTimeTriggerType = value; }
    }

    /// <summary>
    /// Gets or sets the Astronomical offset value signifying when the timer event should trigger
    /// </summary>
    [JsonProperty("astronomical_offset")]
    public virtual String AstronomicalOffset
    {
        get { return mAstroOffsetValue; }
        set { mAstroOffsetValue = value; }
    }

    #region Related Items
    [JsonIgnoreAttribute]
    public TimeTriggerEntry TimeTriggerEntry
    {
        get
        {
            if (Site == null)
            {
                return null;
            }

            // Searched linearly among the site's entries; an unknown id or a missing site gives
            // null.
            return Site.TimeTriggerEntries.Where(a => a.Id == this.TimeTriggerEntryId).FirstOrDefault();
        }
        set
        {
            TimeTriggerEntryId = (value == null) ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Gets or sets the unique identifier for the time trigger entry
    /// </summary>
    [JsonProperty("time_trigger_entry_id")]
    public Guid TimeTriggerEntryId
    {
        get
        {
            return mTimeTriggerEntry;
        }

        set
        {
            mTimeTriggerEntry = value;
        }
    }

    /// <summary>
    /// The scene loaded by this trigger
    /// </summary>
    [JsonIgnoreAttribute]
    public Scene Options
    {
        get
        {
            Scene val = null;
            if (Site != null)
            {
                // A scene id not found in the site's table gives null, the same result as having
                // no site.
                Site.scenesById.TryGetValue(SceneId, out val);
            }

            return val;
        }
        set
        {
            SceneId = (value == null) ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Gets or sets the unique identifier of the scene loaded by this trigger
    /// </summary>
    [JsonProperty("scene_id")]
    public virtual Guid SceneId
    {
        get
        {
            return mSceneId;
        }

        set
        {
            mSceneId = value;
        }
    }

    /// <summary>
    /// The device of this trigger
    /// </summary>
    [JsonIgnoreAttribute]
    public Device DeviceRef
    {
        get
        {
            if (Site == null)
            {
                return null;
            }

            // AllDevices is searched linearly on every read; an unknown id gives null.
            return Site.AllDevices.Where(a => a.Id == this.DeviceId).FirstOrDefault();
        }
        set
        {
            DeviceId = value != null ? value.Id : Guid.Empty;
        }
    }

    /// <summary>
    /// Gets or sets the unique identifier of the device of this trigger
    /// </summary>
    [JsonProperty("device_id")]
    public System.Guid DeviceId
    {
        get
        {
            return devCon;
        }

        set
        {
            devCon = value;
        }
    }
    #endregion
    #endregion

    #region Trigger Overrides

    public override string TypeIdentifier
    {
        get
        {
           return StringTable.Get(16143);
        }
    }
    #endregion

    /// <summary>
    /// Removes this trigger from its project, optionally deleting the attached scene
    /// </summary>
    public void Unlink(bool actualdelete = false)
    {
        // The scene is deleted before the trigger is detached because Options resolves through
        // Site; after Site is set to null it always returns null.
        if (actualdelete && Options != null)
        {
            Options.Delete();
        }

        // Site is cleared even when there was none, so calling this twice does nothing more.
        if (Site != null)
        {
            Site.RemoveChild<TimeTrigger>(this);
        }
        Site = null;
    }

}
