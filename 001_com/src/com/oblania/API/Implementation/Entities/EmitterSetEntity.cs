/*
 * Record for an emitter set that lists the group addresses it belongs to and is built only into
 * EmitterSet.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using System.Linq;
    using Interfaces;
    using Newtonsoft.Json;


    [JsonObject]
    public class EmitterSetEntity : BaseEntity
    {
        public ushort[] ParentGroupAddresses { get; set; }

        [JsonIgnore]
        protected override Type[] Types
        {
            get
            {
                Type[] types = new Type[1];
                types[0] = typeof(EmitterSet);
                return types;
            }
        }

        public override bool Equals(object o)
        {
            var ese_someso = o as EmitterSetEntity;
            if (ese_someso == null) return false;

            // The addresses must match in count and in order, so {1, 2} and {2, 1} are not equal.
            return base.Equals(ese_someso) && ParentGroupAddresses.SequenceEqual(ese_someso.ParentGroupAddresses);
        }
    }
}
