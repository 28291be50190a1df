using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Utils;
using Newtonsoft.Json;
using Oblania.Types;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Represents the state of lights in a location 
    /// Scene states can be in different combinations depending on what the group represents.
    /// See SceneGroup for more information 
    /// </summary>
    public class SceneState : UpdatableItem, ISyncable, ISceneState, ILocatable
    {
        public const string Identifier = "SceneState";

        /// <summary>
        /// Gets whether or not lights in this state are turned on or off 
        /// </summary>
        [JsonProperty("is_on")]
        public virtual bool IsOn { get; set; }

        /// <summary>
        /// Gets whether or not this scene state is active, whether for transitions or while the scene is turned on
        /// </summary>
        [JsonProperty("is_enabled")]
        public virtual bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the lights' reported chromaticity X
        /// </summary>
        [JsonProperty("chromaticity_x", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double ChromaticityX { get; set; }

        /// <summary>
        /// Gets or sets the lights' reported chromaticity Y
        /// </summary>
        [JsonProperty("chromaticity_y", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double ChromaticityY { get; set; }

        /// <summary>
        /// Gets or sets the lights' reported intensity
        /// </summary>
        [JsonProperty("intensity", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Intensity { get; set; }

        /// <summary>
        /// Gets or sets the lights' reported white spectrum
        /// </summary>
        [JsonProperty("white_spectrum", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double WhiteSpectrum { get; set; }

        /// <summary>
        /// Gets or sets the transition speed when fading into this scene state
        /// </summary>
        [JsonProperty("fade_rate")]
        public float FadeRate { get; set; }

        /// <summary>
        /// Gets the location that contains this state
        /// </summary>
        [JsonProperty("location")]
        public virtual Location Location { get; set; }

        /// <summary>
        /// The lamp attribute values to be applied to DMX outputs in the location when the scene is fired
        /// </summary>
        [JsonProperty("dmx_output_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public DMXOutputValues DMXValues { get; set; }

        /// <summary>
        /// The values to apply to analog outputs in this scene
        /// </summary>
        [JsonProperty("analog_io_output_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AnalogOutputValue AnalogOutputValue { get; set; }

        /// <summary>
        /// The control value to apply to onboard wired dimmer output
        /// </summary>
        [JsonProperty("dimmer_output_value")]
        public virtual uint DimmerOutputValue { get; set; }


        /// <summary>
        /// Gets the scene with which this state is associated
        /// </summary>
        [JsonIgnore]
        public Scene Scene {
            // Null when there is no Location or the scene id is not in it. Only SceneId is stored.
            get
            {
                Scene ret = null;
                if (Location != null)
                {
                    Location.ScenesById.TryGetValue(SceneId, out ret);
                }
                return ret;
            }
            set
            {
                // Assigning null clears the link to Guid.Empty.
                SceneId = (value != null ? value.Id : Guid.Empty);
            }
        }
        
        /// <summary>
        /// Gets the ID of the scene this state references
        /// </summary>
        [JsonProperty("scene_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid SceneId { get; set; }

        /// <summary>
        /// Gets the transition target with which this scene state is associated
        /// </summary>
        [JsonIgnore]
        [Obsolete]
        public virtual ContentTarget Target { get
            {
                if (Location == null)
                {
                    return null;
                }
                return (from t in Location.ContentTargets where t.Id == TargetId select t).FirstOrDefault();
            }
            set
            {
                TargetId = (value != null ? value.Id : Guid.Empty);
            }
        }

        /// <summary>
        /// The list of descriptors for this group
        /// </summary>
        [JsonProperty("group_descriptor_list", NullValueHandling = NullValueHandling.Ignore)]
        public IEnumerable<string> Descriptors
        {
            get
            {
                // Created lazily so callers never get null, even if the field was never set.
                if (_descriptors == null)
                {
                    _descriptors = new HashSet<string>();
                }
                return _descriptors;
            }
            set
            {
                // Always replaces the set with a new one. Assigning another state's Descriptors
                // therefore copies it rather than sharing it. Entries are lowercased, so "Zone"
                // and "zone" collapse to one entry.
                _descriptors = new HashSet<string>();
                if (value != null)
                {
                    foreach (var s in value)
                    {
                        _descriptors.Add(s.ToLower());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ID of the transition group this state references
        /// </summary>
        [JsonProperty("contenttarget_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid TargetId { get; set; }

        [JsonProperty("content_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual LightContent Content { get; set; }

        [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid ContentId { get { return Content == null ? Guid.Empty : Content.Id; } }

        /// <summary>
        /// Gets the string identifier, used to distinguish between different implementations of ISceneState
        /// </summary>
        public string GetIdentifier
        {
            get { return Identifier;  }
        }

        /// <summary>
        /// Initializes a new instance of the SceneState class from the database
        /// </summary>
        [JsonConstructor]
        internal SceneState()
        {
            FadeRate = 2;
            IsOn = true;
            IsEnabled = false;
            DMXValues = new DMXOutputValues();
            IsOn = true;
            AnalogOutputValue = new AnalogOutputValue();
            _descriptors = new HashSet<string>();
        }

        /// <summary>
        /// Initializes a new instance of the SceneState class
        /// </summary>
        /// <param name="location">The location associated with this scene state</param>
        public SceneState(Location location)
        {
            FadeRate = 2;
            IsOn = true;
            IsEnabled = false;
            DMXValues = new DMXOutputValues();
            IsOn = true;
            AnalogOutputValue = new AnalogOutputValue();
            // The location must not be null. Registration happens before _descriptors is set.
            location.AddAssociation<SceneState>(this);
            _descriptors = new HashSet<string>();
        }
        
        private HashSet<string> _descriptors;
        
        /// <summary>
        /// Returns the string representation of this object
        /// </summary>
        public override string ToString()
        {
            // For example, descriptors {"a","b"} give "/a/b". An empty set gives "".
            string result = "";
            foreach (var i in Descriptors)
            {
                result += "/" + i;
            }
            return result;
        }

        /// <summary>
        /// Copies state descriptors, global color, and external output values from a template SceneState
        /// </summary>
        /// <param name="template">The SceneState object from which to copy values</param>
        public void CopyFromTemplate(SceneState template)
        {
            IsOn = template.IsOn;
            IsEnabled = template.IsEnabled;
            // Goes through the setter, which builds a new lowercased set rather than sharing the
            // template's.
            Descriptors = template.Descriptors;
            ChromaticityX = template.ChromaticityX;
            ChromaticityY = template.ChromaticityY;
            Intensity = template.Intensity;
            WhiteSpectrum = template.WhiteSpectrum;
            FadeRate = template.FadeRate;
            DMXValues.CopyFromTemplate(template.DMXValues);
            AnalogOutputValue.CopyFromTemplate(template.AnalogOutputValue);
            DimmerOutputValue = template.DimmerOutputValue;
            // Content is a reference assignment, so both states point at the same LightContent
            // object.
            Content = template.Content;
        }
        /// <summary>
        /// Removes the transition group association with this state
        /// </summary>
        public void RemoveTarget()
        {
            TargetId = Guid.Empty;
        }

        /// <summary>
        /// Add a descriptor for this group
        /// </summary>
        /// <param name="d">The descriptor</param>
        public void AddDescriptor(string d)
        {
            // Lowercased to match the setter. A null descriptor throws from ToLower.
            _descriptors.Add(d.ToLower());
        }

        /// <summary>
        /// Remove a descriptor from this group
        /// </summary>
        /// <param name="d">Descriptor to remove</param>
        public void RemoveDescriptor(string d)
        {
            if (_descriptors == null)
            {
                return;
            }
            // A null descriptor is passed through unchanged and simply matches nothing.
            _descriptors.Remove(d == null ? d : d.ToLower());
        }

        /// <summary>
        /// Returns a Lamp State that represents the appropriate state to apply to a dimmer if this scene
        /// should control dimmer output
        /// </summary>
        /// <returns></returns>
        public LightSettings GetSceneLampStateFromDimmer()
        {
            // Maps a percentage to the 16-bit range using integer maths, for example 50 gives
            // 50*65535/100 = 32767. Values above 100 exceed 65535 and wrap in the unchecked ushort
            // cast.
            var flevel = (ushort)(DimmerOutputValue * 65535u / 100u);
            return new LightSettings(new Coordinates(0, 0), new ShortData(flevel), new ShortValue(0), new PowerStateRecord(EnumCodec.PowerState.kPowerStateType_PowerOn));
        }

        /// <summary>
        /// Deletes this SceneState
        /// </summary>
        public void Delete()
        {
            // Clears the scene link before detaching. Once Location is null, the Scene getter
            // returns null.
            SceneId = Guid.Empty;
            if (Location != null)
            {
                Location.RemoveAssociation<SceneState>(this);
                Location = null; 
            }
        }

        public override void Recreate()
        {
            // Owned sub-values are recreated before the base item.
            AnalogOutputValue.Recreate();
            DMXValues.Recreate();
            base.Recreate();
        }
    }
}
