/*
 * Holds a light state: on and enabled flags, chromaticity, intensity, white spectrum, fade rate,
 * DMX and analog output sub-objects, a dimmer value and a set of group descriptors, serialized by
 * Json.NET. Scene and content target are kept only as Guid ids and resolved on read through the
 * owning Project in Location. The public constructor registers the state with its project and
 * RemoveFromLocation undoes that. CopyFrom and Reset work on the nested output objects in place,
 * so those must stay non-null, which both constructors ensure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class LightState : Entity, IEntity, ISensorReadings, ICanUpdate
{
    public const string SceneStateName = "SceneState";

    /// <summary>
    /// Always holds lowercased strings, because every path that adds to it calls ToLower, so
    /// lookups must lowercase too.
    /// </summary>
    private HashSet<string> groupDescriptors;
    private LightSetting contentAttributes;
    private bool isOn;
    private bool isEnabled;
    private double chromaticityX;
    private double chromaticityY;
    private double intensity;
    private double whiteSpectrum;
    private float fadeRate;
    private Project location;
    private Oblania.Data.LampState dmxOutputAttributes;
    private DimmerOutput analogIoOutputAttributes;
    private uint dimmerOutputValue;
    private Guid sceneId;
    private Guid contentTargetId;

    /// <summary>
    /// IsOccupied reads and writes the isOn field and is serialized as is_on; both constructors
    /// default it to true.
    /// </summary>
    [JsonProperty("is_on")]
    public virtual bool IsOccupied
    {
        get { return isOn; }
        set { isOn = value; }
    }

    [JsonProperty("is_enabled")]
    public virtual bool IsEnabled
    {
        get { return isEnabled; }
        set { isEnabled = value; }
    }

    /// <summary>
    /// Temperature, Humidity, Pressure and Co2Level carry the values serialized as chromaticity_x,
    /// chromaticity_y, intensity and white_spectrum.
    /// </summary>
    [JsonProperty("chromaticity_x", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double Temperature
    {
        get { return chromaticityX; }
        set { chromaticityX = value; }
    }

    [JsonProperty("chromaticity_y", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double Humidity
    {
        get { return chromaticityY; }
        set { chromaticityY = value; }
    }

    [JsonProperty("intensity", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double Pressure
    {
        get { return intensity; }
        set { intensity = value; }
    }

    [JsonProperty("white_spectrum", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double Co2Level
    {
        get { return whiteSpectrum; }
        set { whiteSpectrum = value; }
    }

    /// <summary>
    /// Illuminance is the fade_rate value; both constructors start it at 2.
    /// </summary>
    [JsonProperty("fade_rate")]
    public float Illuminance
    {
        get { return fadeRate; }
        set { fadeRate = value; }
    }

    [JsonProperty("location")]
    public virtual Project Location
    {
        get { return location; }
        set { location = value; }
    }

    [JsonProperty("dmx_output_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public Oblania.Data.LampState DmxOutputAttributes
    {
        get { return dmxOutputAttributes; }
        set { dmxOutputAttributes = value; }
    }

    [JsonProperty("analog_io_output_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public DimmerOutput AnalogIoOutputAttributes
    {
        get { return analogIoOutputAttributes; }
        set { analogIoOutputAttributes = value; }
    }

    [JsonProperty("dimmer_output_value")]
    public virtual uint DimmerOutputValue
    {
        get { return dimmerOutputValue; }
        set { dimmerOutputValue = value; }
    }

    [JsonIgnore]
    public Scene Scene
    {
        get
        {
            Scene rval = null;
            // Stays null when there is no Location or SceneId is not a key in its scenesById.
            if (Location != null)
            {
                Location.scenesById.TryGetValue(SceneId, out rval);
            }
            return rval;
        }
        set
        {
            // Only the id is kept, so the scene must also be in Location's scenesById for the
            // getter to find it; assigning null stores Guid.Empty.
            SceneId = value != null ? value.Id : Guid.Empty;
        }
    }

    [JsonProperty("scene_id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid SceneId
    {
        get { return sceneId; }
        set { sceneId = value; }
    }

    [JsonIgnore]
    [Obsolete]
    public virtual ContentTarget FirstContentTarget
    {
        get
        {
            // Linear search of Location's CommandableItems for the ContentTarget whose Id equals
            // ContentTargetId; null if none matches or there is no Location.
            return Location != null
                ? Location.CommandableItems.Where<ContentTarget>(target =>
                    target.Id == ContentTargetId).FirstOrDefault()
                : null;
        }
        set
        {
            ContentTargetId = value != null ? value.Id : Guid.Empty;
        }
    }

    [JsonProperty("group_descriptor_list", NullValueHandling = NullValueHandling.Ignore)]
    public IEnumerable<string> GroupDescriptorList
    {
        get
        {
            if (groupDescriptors == null)
            {
                groupDescriptors = new HashSet<string>();
            }
            return groupDescriptors;
        }
        set
        {
            // Replaces rather than merges: the incoming sequence is copied into a fresh set of
            // lowercased strings, so "Hall" and "hall" become one "hall"; null gives an empty set,
            // and a null element throws from ToLower.
            groupDescriptors = new HashSet<string>();
            if (value != null)
            {
                foreach (string descriptor in value)
                {
                    groupDescriptors.Add(descriptor.ToLower());
                }
            }
        }
    }

    [JsonProperty("contenttarget_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid ContentTargetId
    {
        get { return contentTargetId; }
        set { contentTargetId = value; }
    }

    [JsonProperty("content_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual LightSetting ContentAttributes
    {
        get { return contentAttributes; }
        set { contentAttributes = value; }
    }

    [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid ContentId
    {
        get
        {
            // Derived from ContentAttributes with no setter; Guid.Empty when no attributes are
            // set.
            return ContentAttributes != null ? ContentAttributes.Id : Guid.Empty;
        }
    }

    /// <summary>
    /// Used by Json.NET; sets the same defaults as the public constructor but registers with no
    /// Project, so Location comes only from the JSON.
    /// </summary>
    [JsonConstructor]
    internal LightState()
    {
        Illuminance = 2f;
        IsOccupied = true;
        IsEnabled = false;
        DmxOutputAttributes = new Oblania.Data.LampState();
        IsOccupied = true;
        AnalogIoOutputAttributes = new DimmerOutput();
        groupDescriptors = new HashSet<string>();
    }

    public LightState(Project project)
    {
        Illuminance = 2f;
        IsOccupied = true;
        IsEnabled = false;
        DmxOutputAttributes = new Oblania.Data.LampState();
        IsOccupied = true;
        AnalogIoOutputAttributes = new DimmerOutput();
        // Adds this state to the project's children; a null project throws here.
        project.AddChild<LightState>(this);
        groupDescriptors = new HashSet<string>();
    }

    public string LabelText
    {
        get { return "Group"; }
    }

    /// <summary>
    /// Each descriptor is prefixed with ", ", so a set of "a" and "b" yields ", a, b" in the set's
    /// enumeration order, and an empty set yields an empty string.
    /// </summary>
    public override string ToString()
    {
        string text = "";
        foreach (string str in GroupDescriptorList)
        {
            text += ", " + str;
        }
        return text;
    }

    /// <summary>
    /// Copies values, not identity: the descriptor set is rebuilt by its setter and the DMX and
    /// analog outputs are copied into this instance's own objects, but ContentAttributes is shared
    /// by reference, and Location, SceneId and ContentTargetId are left unchanged.
    /// </summary>
    public void CopyFrom(LightState source)
    {
        IsOccupied = source.IsOccupied;
        IsEnabled = source.IsEnabled;
        GroupDescriptorList = source.GroupDescriptorList;
        Temperature = source.Temperature;
        Humidity = source.Humidity;
        Pressure = source.Pressure;
        Co2Level = source.Co2Level;
        Illuminance = source.Illuminance;
        DmxOutputAttributes.CopyFrom(source.DmxOutputAttributes);
        AnalogIoOutputAttributes.CopyFrom(source.AnalogIoOutputAttributes);
        DimmerOutputValue = source.DimmerOutputValue;
        ContentAttributes = source.ContentAttributes;
    }

    public void ClearContentTarget()
    {
        ContentTargetId = Guid.Empty;
    }

    /// <summary>
    /// A null descriptor throws from ToLower; names differing only in case are stored once.
    /// </summary>
    public void AddGroupDescriptor(string descriptor)
    {
        groupDescriptors.Add(descriptor.ToLower());
    }

    public void RemoveGroupDescriptor(string descriptor)
    {
        if (groupDescriptors == null)
        {
            return;
        }
        // Lowercased to match the stored form; a null descriptor is passed on and matches nothing,
        // since stored entries are never null.
        groupDescriptors.Remove(descriptor == null ? null : descriptor.ToLower());
    }

    public LightCommand BuildPowerCommand()
    {
        // Scales 0 to 100 onto 0 to 65535 in uint arithmetic: 50 gives 3276750 / 100 = 32767 and
        // 100 gives 65535; above 100 the cast keeps the low 16 bits in an unchecked context, so
        // 101 gives 66190, which becomes 654.
        ushort num = (ushort)(DimmerOutputValue * ushort.MaxValue / 100u);
        // Only the intensity depends on this state; the channel address (0, 0), color temperature
        // 0 and power ON are fixed.
        return new LightCommand(new ChannelAddress(0, 0), new IntensityValue(num), new ColorTemperature(0), new PowerSetting(DeviceFamilies.PowerState.ON));
    }

    public void RemoveFromLocation()
    {
        SceneId = Guid.Empty;
        if (Location != null)
        {
            // Undoes the constructor's AddChild; Location is then nulled so Scene and
            // FirstContentTarget resolve to null.
            Location.RemoveChild<LightState>(this);
            Location = null;
        }
    }

    public override void Reset()
    {
        // The nested output objects are reset before the base Entity state.
        AnalogIoOutputAttributes.Reset();
        DmxOutputAttributes.Reset();
        base.Reset();
    }
}
