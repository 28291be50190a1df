using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;

#region Emitter Class
/// <summary>
/// Only members marked JsonProperty are written to or read from JSON; the staged values and every
/// navigation property resolved through Location stay out of the stored project.
/// </summary>
[JsonObjectAttribute(MemberSerialization.OptIn)]
public class Emitter : Entity, IEntity, ILightingProfile, ErrorInfo, ICanUpdate, IItemCollection
{
    #region Data Elements
    public const String TypeTag = "Emitter";

    /// <summary>
    /// Emitter Data
    /// </summary>			
    private LightSetting contentAttributes = null;
    /// <summary>
    /// While useCachedLamps is set, Items returns this list as given and never consults the
    /// project's groupings.
    /// </summary>
    private IEnumerable<LightingGroup> cachedLamps;
    private bool useCachedLamps;

    /// <summary>
    /// The emitter's channel within it's respective profile
    /// </summary>
    private int mSubChannel = 0;

    /// <summary>
    /// The emitter's current x chromaticity value
    /// </summary>
    private double mPositionX = 0.0;

    /// <summary>
    /// The emitter's current y chromaticity value
    /// </summary>
    private double mPositionY = 0.0;

    /// <summary>
    /// The emitter's manually specified x chromaticity value
    /// </summary>
    private double mChromaticityX = 0.0;

    /// <summary>
    /// The emitter's manually specified y chromaticity value
    /// </summary>
    private double mChromaticityY = 0.0;

    /// <summary>
    /// The emitter's manually specified intensity
    /// </summary>
    private double mIntensity = 0.0;

    /// <summary>
    /// The emitter's manually specified white spectrum (0-1)
    /// </summary>
    private double mWhite = 0.0;
    /// <summary>
    /// The project in which the emitter exists
    /// </summary>
    private Project mLocation = null;

   /// <summary>
    /// Gets the assigned unique identifier
    /// </summary>
    [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid ContentId
    {
        get
        {
            // With no content assigned the identifier reads as Guid.Empty, so callers must treat
            // Guid.Empty as "no content".
            if(ContentAttributes == null)
            {
                return Guid.Empty;
            }
            return ContentAttributes.Id;
        }
    }

    /// <summary>
    /// The assigned content attribute
    /// </summary>
    [JsonProperty("content_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual LightSetting ContentAttributes
    {
        get { return contentAttributes; }
        set { contentAttributes = value;}
    }

    /// <summary>
    /// The profile channel to load the emitter onto
    /// </summary>
    [JsonProperty("sub_channel", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int SubChannel
    {
        get { return mSubChannel; }
        set { mSubChannel = value; }
    }

    /// <summary>
    /// The position component of the current x-y value
    /// </summary>
    [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double PositionX
    {
        get { return mPositionX; }
        set { mPositionX = value; }
    }

    /// <summary>
    ///  The position component of the current x-y value
    /// </summary>
    [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double PositionY
    {
        get { return mPositionY; }
        set { mPositionY = value; }
    }

    /// <summary>
    /// The chromaticity component of the current x-y value
    /// </summary>
    [JsonProperty("chromaticity_x", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double MinBrightness
    {
        get { return mChromaticityX; }
        set { mChromaticityX = value; }
    }

    /// <summary>
    /// The chromaticity component of the current x-y value
    /// </summary>
    [JsonProperty("chromaticity_y", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double MaxBrightness
    {
        get { return mChromaticityY; }
        set { mChromaticityY = value; }
    }

    /// <summary>
    /// The manually specified intensity
    /// </summary>
    [JsonProperty("intensity", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double FadeInSeconds
    {
        get { return mIntensity; }
        set { mIntensity = value; }
    }

    /// <summary>
    /// The manually specified white value
    /// </summary>
    [JsonProperty("white_spectrum", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double White
    {
        get { return mWhite; }
        set {mWhite = value; }
    }

    /// <summary>
    /// Gets or sets the project in which the emitter exists
    /// </summary>		
    [JsonProperty("location")]
    public Project Location
    {
        get { return mLocation; }
        set { mLocation = value; }
    }

    /// <summary>
    /// The lamp owning this profile channel
    /// </summary>
    [JsonIgnoreAttribute]
    public virtual LampDevice Lamp
    {
        get
        {
            LampDevice val = null;
            if (Location != null)
            {
                // Looked up by LampId on each read, so the result is null both when the emitter
                // has no project and when the id is not in the project's lamp table.
                Location.lampsById.TryGetValue(LampId, out val);
            }

            return val;
        }
        set
        {
            // Storing only the identifier keeps the JSON free of object references; a null lamp
            // clears the link to Guid.Empty.
            LampId = (value == null) ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Gets or sets the unique identifier of the lamp which owns this profile channel
    /// </summary>
    [JsonProperty("lamp_id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid LampId { get; set; }

    /// <summary>
    /// The dimming curve assigned to this emitter
    /// </summary>
    [JsonIgnoreAttribute]
    public virtual DimmingCurve2 Range
    {
        get
        {
            if (Location == null)
            {
                return null;
            }

            // Searched linearly on every read; an id matching no dimming curve in the project
            // yields null.
            return Location.DimmingCurves.Where(a => a.Id == this.DimmingCurveId).FirstOrDefault();
        }
        set
        {
            DimmingCurveId = (value == null) ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Gets or sets the unique identifier of the dimming curve assigned to this emitter
    /// </summary>
    [JsonProperty("dimming_curve_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid DimmingCurveId { get; set; }
    #endregion

    #region Collection and Equality Methods
    /// <summary>
    /// Sets the backing list for the groups of this emitter (enables caching)
    /// </summary>
    /// <param name="list"></param>
    public void SetOverride(IEnumerable<LightingGroup> list)
    {
        // Replaces Items with the supplied list until ClearOverride is called, including when the
        // list is null.
        cachedLamps = list;
        useCachedLamps = true;
    }

    /// <summary>
    /// Clears the cache
    /// All groups of this emitter will be considered
    /// </summary>
    public void ClearOverride()
    {
        // The cached list is kept and only bypassed, so a later SetOverride call replaces it.
        useCachedLamps = false;
    }

    /// <summary>
    /// Gets the groups this emitter is a member of
    /// </summary>
    [JsonIgnoreAttribute]
    public IEnumerable<LightingGroup> Items
    {
        get
        {
            if (useCachedLamps)
            {
                return cachedLamps;
            }

            if (Location == null)
            {
                return new HashSet<LightingGroup>();
            }

            // Memberships are the project's Group records whose member type equals this item's
            // Kind and whose member id equals this emitter's Id; Reset rewrites MemberId with the
            // same filter.
            IEnumerable<Group> groups = Location.Groupings.Where(a => a.MemberType == StringTable.Get(9911) && a.MemberId == Id);

            // Group records whose GroupMember resolves to null are dropped instead of being
            // returned as null entries.
            return groups.Select(a => a.GroupMember).Where(a => a != null);
        }
    }

    /// <summary>
    /// Gets overall set of all groups that this emitter impacts
    /// </summary>
    [JsonIgnoreAttribute]
    public IEnumerable<LightingGroup> Emitters
    {
        get 
        {
            // Hash sets collapse duplicates, so a group reached both directly and as a descendant
            // of another group appears once.
            HashSet<LightingGroup> devicesWithDepth = new HashSet<LightingGroup>(Items); 
            HashSet<LightingGroup> withallchilds =  new HashSet<LightingGroup>(devicesWithDepth);
            // Iterates the direct snapshot while adding to a separate set, which avoids modifying
            // the collection being enumerated.
            foreach (var child in devicesWithDepth)
            {
                withallchilds.UnionWith(child.Descendants);
            }

            return withallchilds;
        }
    }
    #endregion


    /// <summary>
    /// Gets the device of the owning lamp
    /// </summary>
    [JsonIgnoreAttribute]
    public Device LampModel
    {
        // Throws NullReferenceException when no lamp resolves, for example when the emitter has no
        // project or LampId is not found.
        get { return Lamp.Self; }
    }

    /// <summary>
    /// The chromaticity component of the current x-y value
    /// </summary>		
    [JsonIgnoreAttribute]
    public double MinTemperature { get; set; }

    /// <summary>
    /// The chromaticity component of the current x-y value
    /// </summary>		
    [JsonIgnoreAttribute]
    public double MaxTemperature { get; set; }

    /// <summary>
    /// The manually specified intensity
    /// </summary>		
    [JsonIgnoreAttribute]
    public double TemperatureStep { get; set; }

    /// <summary>
    /// The manually specified white value
    /// </summary>		
    [JsonIgnoreAttribute]
    public double DimLevel { get; set; }

    /// <summary>
    /// The assigned content attribute
    /// </summary>
    [JsonIgnoreAttribute]
    public LightSetting TemperatureCurve { get; set; }

    /// <summary>
    /// True as soon as any group in Emitters reports empty, and false when the emitter belongs to
    /// no group at all.
    /// </summary>
    [JsonIgnoreAttribute]
    public bool IsEmpty
    {
        get
        {
            bool ret = false;
            foreach (var subDevice in Emitters)
            {
                if (subDevice.IsEmpty)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
    }
    #region Constructors
    /// <summary>
    /// Constructs an emitter for the deserializer
    /// </summary>
    [JsonConstructor]
    public Emitter()
    {
    }

    /// <summary>
    /// Constructs an emitter and adds it to the given project
    /// </summary>
    public Emitter(Project project)
    {
        // The project must not be null; registering happens in the constructor, so every emitter
        // built this way already belongs to the project.
        project.AddChild<Emitter>(this);
    }
    #endregion

    /// <summary>
    /// Gets the kind of this item
    /// </summary>
    public string Kind
    {
        get
        {
            return StringTable.Get(9911);
        }
    }


    /// <summary>
    /// Copies the current values to the stage
    /// </summary>
    public void SaveState()
    {
        // The stage keeps only content, the two chromaticity values, intensity and white;
        // position, sub channel, lamp and dimming curve are not staged.
        TemperatureCurve = ContentAttributes;
        MinTemperature = MinBrightness;
        MaxTemperature = MaxBrightness;
        TemperatureStep = FadeInSeconds;
        DimLevel = White;
    }

    /// <summary>
    /// Commits the stage to current
    /// </summary>
    public void RestoreState()
    {
        // Restoring a stage that SaveState never filled writes defaults: null content and zeros.
        ContentAttributes = TemperatureCurve;
        MinBrightness = MinTemperature;
        MaxBrightness = MaxTemperature;
        FadeInSeconds = TemperatureStep;
        White = DimLevel;

        if(TemperatureCurve != null)
        {
            // Spectrum content needs a dimming curve, so one is obtained from the project when
            // none resolves; this step needs Location to be set.
            if((TemperatureCurve.ContentType == LightSetting.ContentKind.Spectrum) && (Range == null))
            {
                Range = Location.GetOrCreateDimmingCurve(TemperatureCurve);
            }
        }
    }

    /// <summary>
    /// Gets the description of the emitter
    /// </summary>
    public string Describe()
    {
        String ret;
        try
        {
            // A missing lamp makes Lamp.Describe throw NullReferenceException, which selects the
            // wording without the lamp description.
            ret = StringTable.Get(16202) + SubChannel + StringTable.Get(16249) + Lamp.Describe();
        }
        catch (System.NullReferenceException)
        {
            ret = StringTable.Get(16202) + SubChannel + StringTable.Get(16243);
        }

        return ret;
    }

    /// <summary>
    /// Assigns a new identifier and moves the group memberships to it
    /// </summary>
    public override void Reset()
    {
        Guid generatedIdentifier = GuidFactory.GenerateIdentifier();

        // Memberships are moved before Id changes, because the filter matches on the old Id.
        foreach (Group group in Location.Groupings.Where(a => a.MemberType == StringTable.Get(9911) && a.MemberId == Id))
        {
            group.MemberId = generatedIdentifier;
        }

        // Requires Location to be set; the creation and update stamps are reset along with the new
        // identifier.
        Id = generatedIdentifier;
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }
}
#endregion
