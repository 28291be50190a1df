/*
 * Record for one emitter channel of a lamp, holding its channel, subchannel, parent lamp Id and a
 * LampState, built only into Emitter.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Newtonsoft.Json;


    [JsonObject]
    public class EmitterEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] {typeof (Emitter)}; }
        }

        public int Channel { get; set; }
        public int Subchannel { get; set; }
        public Guid ParentLampId { get; set; }

        public LampState State { get; set; }

        public override bool Equals(object o)
        {
            EmitterEntity ee_someso = o as EmitterEntity;
            if (ee_someso == null) return false;

            // Channel and State are left out: two emitters with the same identity, subchannel and
            // parent lamp are equal even if one is on channel 1 and the other on channel 2.
            return base.Equals(ee_someso) && 
                   Subchannel.Equals(ee_someso.Subchannel) &&
                   ParentLampId.Equals(ee_someso.ParentLampId);
        }
    }
}
