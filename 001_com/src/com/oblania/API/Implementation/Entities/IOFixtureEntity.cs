/*
 * JSON-serialized record of a button on an IO interface, linked by ParentIOInterfaceId, carrying
 * its name, a local and a global id and a master group id, and mapped to both the IOFixture and
 * TouchpadButton types.
 */
using System;
using com.oblania.API.Interfaces.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class IOFixtureEntity : BaseEntity
    {

        public Guid ParentIOInterfaceId { get; set; }
        public string ButtonName { get; set; }
        public int ButtonId { get; set; }

        public int GlobalId { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Guid MasterGroupId { get; set; }

        [JsonIgnore]
        protected override Type[] Types { get { return new[] { typeof(IOFixture), typeof(TouchpadButton) }; } }

        /// <summary>
        /// Only the base fields, parent id, button name and button id decide equality, so two
        /// entities that differ just in GlobalId or MasterGroupId still compare equal.
        /// </summary>
        public override bool Equals(object o) //cov:nop
        {
            var entity = o as IOFixtureEntity;

            if (entity == null)
                return false;

            return
                base.Equals(entity)
             && this.ParentIOInterfaceId.Equals(entity.ParentIOInterfaceId)
             && this.ButtonName.Equals(entity.ButtonName)
             && this.ButtonId.Equals(entity.ButtonId);
        }
    }
}
