/*
 * Defines an AnalogIo trigger that belongs to a Location. It refers to a scene and an analog IO
 * configuration by id and resolves both through that location's collections. Only the ids go to
 * JSON. The Scene and Configuration getters look up the target each time they are read, and they
 * return null when Location is unset or nothing matches. Their setters store Guid.Empty for null.
 * The public constructor registers the trigger with its location and sets a default fade time of
 * 2.0, and Delete reverses that registration.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    public class AnalogIoTrigger : Trigger, ISceneLockedTrigger, ISyncable
    {
        [JsonIgnore]
        public MasterGroup MasterGroup { get; set; }

        public enum TriggerContentType
        {
            Empty = 0,
            Scene = 1,
            TimeTriggerEntry = 2,
        }
        public const string Identifier = "AnalogIOTrigger";

        /// <summary>
        /// This constructor is used by JSON deserialization. It sets only TriggerType and leaves
        /// Location and FadeTime to the deserializer.
        /// </summary>
        [JsonConstructor]
        internal AnalogIoTrigger()
            : base()
        {
            TriggerType = Trigger.TriggerTypes.AnalogIo;
        }

        public AnalogIoTrigger(Location location)
            : base()
        {
            TriggerType = Trigger.TriggerTypes.AnalogIo;
            location.AddAssociation(this);
            this.Location = location;
            this.FadeTime = 2.0;
        }

        [JsonProperty("name")]
        public virtual string Name { get; set; }

        [JsonProperty("trigger_number")]
        public virtual int TriggerNumber { get; set; }

        [JsonIgnore]
        public virtual Scene Scene
        {
            get
            {
                Scene value = null;
                // SceneId is looked up in the location's id dictionary, so an empty or unknown id
                // gives null.
                if (Location != null)
                    Location.ScenesById.TryGetValue(SceneId, out value);
                return value;
            }
            set
            {
                SceneId = value != null ? value.Id : Guid.Empty;
            }
        }
        [JsonProperty("scene_id")]
        public virtual Guid SceneId { get; set; }

        [JsonIgnore]
        public virtual AnalogIoConfiguration Configuration
        {
            get
            {
                if (Location == null)
                    return null;

                // Does a linear scan of the location's configurations and returns null when no Id
                // equals AnalogIoConfigurationId.
                return Location.AnalogIoConfigurations.Where(gr => gr.Id == AnalogIoConfigurationId).FirstOrDefault();

            }
            set
            {
                AnalogIoConfigurationId = value != null
                    ? value.Id
                    : Guid.Empty;
            }
        }

        [JsonProperty("analog_io_configuration_id")]
        public Guid AnalogIoConfigurationId { get; set; }

        [JsonProperty("trigger_content_type", NullValueHandling = NullValueHandling.Ignore)]
        public TriggerContentType ContentType { get; set; }

        [JsonProperty("trigger_init_fade_time", NullValueHandling = NullValueHandling.Ignore)]
        public double FadeTime { get; set; }

        public override string GetIdentifier => Identifier;

        /// <summary>
        /// Needs Location to be set. Each line after the first reads Scene back through the getter,
        /// which looks up SceneId in Location.ScenesById, so these steps depend on the new scene
        /// being reachable there.
        /// </summary>
        public void CreateShowEnableScene()
        {
            Scene = new Scene(Location);
            Scene.LogicalIdentifier = Location.GetNextSceneId();
            Scene.SceneType = Scene.SceneTypes.ShowEnable;
            Scene.Name = "ShowEnable";
        }
        /// <summary>
        /// Location is cleared after the association is removed, so Scene and Configuration return
        /// null afterwards.
        /// </summary>
        public void Delete()
        {
            Location.RemoveAssociation(this);
            Location = null;
        }
    }
}
