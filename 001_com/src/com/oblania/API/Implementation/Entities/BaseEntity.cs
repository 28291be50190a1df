/*
 * Base for JSON records that carry an Id, PANId, Type name and PermanentId. Each subclass lists in
 * Types the classes it may become, and when ObjectFactory builds the live object, the Type string
 * picks one of them through TypeMap.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using System.Collections.Generic;
    using Entities;
    using Interfaces;
    using Oblania.Types;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    public abstract class BaseEntity
    {
        /// <summary>
        /// Each new instance gets a fresh random Id; a serialized "Id" value overwrites it when the
        /// object is read from JSON.
        /// </summary>
        public BaseEntity()
        {
            Id = Guid.NewGuid();
        }

        [JsonProperty("Id")] 
        public Guid Id { get; set; }

        [JsonProperty("PANId")] 
        public Guid PANId { get; set; }

        [JsonProperty("Type")] 
        public string Type { get; set; }

        [JsonProperty("PermanentId")] 
        public Guid PermanentId { get; set; }

        [JsonIgnore]
        private Dictionary<string, Type> _typeMap;

        [JsonIgnore]
        public virtual Dictionary<string, Type> TypeMap
        {
            get
            {
                // Built once and cached per instance, so Types is read only the first time. Keys
                // are short class names, so a DeviceEntity maps "Lamp" to the Lamp class, and two
                // listed types with the same Name would make Add throw ArgumentException.
                if (_typeMap == null)
                {
                    Dictionary<string, Type> typeMap = new Dictionary<string, Type>();
                    foreach (var t in Types)
                    {
                        typeMap.Add(t.Name, t);
                    }
                    _typeMap = typeMap;
                }
                return _typeMap;
            }
        }

        [JsonIgnore]
        protected abstract Type[] Types { get; }

        public override bool Equals(object be_o)
        {
            BaseEntity be = be_o as BaseEntity;
            if (be == null) return false;

            // PermanentId takes no part in equality.
            return Id.Equals(be.Id) && PANId.Equals(be.PANId) && Type.Equals(be.Type);
        }

        public override int GetHashCode()
        {
            // Type is left out of the hash, which still agrees with Equals because equal entities
            // always share Id and PANId.
            return Id.GetHashCode() ^ PANId.GetHashCode();
        }
    }
}
