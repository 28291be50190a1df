/*
 * JSON-serialized record of a firmware item tied to a parent device by ParentDeviceId, with a
 * Version string and a Chip number, mapped to the Firmware type and equal to another instance only
 * when base fields and all three values match.
 */
using System;
using com.oblania.API.Interfaces;
using com.oblania.API.Interfaces.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class FirmwareEntity : BaseEntity
    {
        public Guid ParentDeviceId { get; set; }
        public string Version { get; set; }
        public int Chip { get; set; }

        [JsonIgnore]
        protected override Type[] Types { get { return new[] { typeof(Firmware) }; } }

        /// <summary>
        /// Returns false for null or any object that is not a FirmwareEntity, and Version is
        /// matched with case-sensitive ordinal string equality.
        /// </summary>
        public override bool Equals(object o) //cov:nop
        {
            var entity = o as FirmwareEntity;

            if (entity == null)
                return false;

            return
                base.Equals(entity)
             && this.ParentDeviceId.Equals(entity.ParentDeviceId)
             && this.Version.Equals(entity.Version)
             && this.Chip.Equals(entity.Chip);
        }
    }
}
