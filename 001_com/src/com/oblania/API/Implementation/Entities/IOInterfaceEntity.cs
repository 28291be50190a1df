/*
 * JSON-serialized record of an IO interface on a parent device, holding its level, a
 * trigger-brightness flag, a master group and a link to another IO interface by id with an integer
 * type code.
 */
using System;
using com.oblania.API.Interfaces;
using com.oblania.API.Interfaces.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class IOInterfaceEntity : BaseEntity
    {
        public Guid ParentDeviceId { get; set; }
        public int Level { get; set; }
        public bool UseTriggerBrightness { get; set; }
        public Guid MasterGroupId { get; set; }
        public Guid LinkedIOInterfaceId { get; set; }
        public int LinkedIOInterfaceType { get; set; }

        [JsonIgnore]
        protected override Type[] Types { get { return new[] { typeof(IOInterface), typeof(TouchpadFaceplate) }; } }
    }
}
