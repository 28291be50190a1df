/*
 * Record for a lighting group with name, address, default template scene state, LampState and
 * child group addresses, built only into Group.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Newtonsoft.Json;


    [JsonObject]
    public class GroupEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types 
        { 
            get { return new[] { typeof (Group)}; } 
        }

        public GroupEntity()
        {
            // Empty by default, so the JSON holds [] unless the property is later set to null,
            // which the attribute below then omits.
            ChildGroupAddresses = new ushort[0];
        }

        public string Name { get; set; }
        public int Address { get; set; }
        public Guid DefaultTemplateSceneStateId { get; set; }
        public bool UserCanDelete { get; set; }

        public LampState State { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ushort[] ChildGroupAddresses { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore never applies to this property or the two int properties below,
        /// because a bool or int is never null, so they are always written.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool IsPhotosensorControlled { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int AnalogMasterGroupAddress { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int AnalogPacketOffset { get; set; }

        public override bool Equals(object o)
        {
            GroupEntity ge_someso = o as GroupEntity;
            if (ge_someso == null) return false;

            // Besides identity, only name, address and default template scene take part; State,
            // child addresses and the flags are ignored.
            return base.Equals(ge_someso) &&
                   Name.Equals(ge_someso.Name) &&
                   Address.Equals(ge_someso.Address) &&
                   DefaultTemplateSceneStateId.Equals(ge_someso.DefaultTemplateSceneStateId);
        }
    }
}
