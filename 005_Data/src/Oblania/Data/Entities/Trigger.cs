using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Base entity for all trigger kinds, tied to a location.
    /// </summary>
    public class Trigger : UpdatableItem, ISyncable, ILocatable
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no defined type.
        /// </summary>
        public enum TriggerTypes
        {
            Time = 0x01,
            Keypad = 0x02,
            Network = 0x03,
            DMX = 0x04,
            AnalogIo = 0x05,
            DMXOut = 0x06
        }

        public const string Identifier = "Trigger";

        /// <summary>
        /// The concrete types (such as TimeTrigger and NetworkTrigger) need to set this property to their corresponding
        /// type as their constructors are called.
        /// </summary>
        [JsonIgnore] public virtual TriggerTypes TriggerType { get; set; }

        [JsonProperty("location")]
        public virtual Location Location { get; set; }

        /// <summary>
        /// Virtual so subclasses can return their own identifier string.
        /// </summary>
        public virtual string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }
    }
}
