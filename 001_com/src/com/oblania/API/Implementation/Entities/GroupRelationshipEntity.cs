/*
 * Parent-to-child link record whose Type string picks a device, emitter or group relationship
 * class.
 */
using System;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class GroupRelationshipEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] {typeof (DeviceGroupRelationship), typeof(EmitterGroupRelationship), typeof(GroupGroupRelationship)}; }
        }

        public Guid ParentId { get; set; }
        public Guid ChildId { get; set; }

        public override bool Equals(object o)
        {
            GroupRelationshipEntity gre_someso = o as GroupRelationshipEntity;
            if (gre_someso == null) return false;

            // Direction counts: swapping ParentId and ChildId gives an unequal entity even when
            // the identity is the same.
            return base.Equals(gre_someso) && ParentId.Equals(gre_someso.ParentId) && ChildId.Equals(gre_someso.ChildId);
        }
    }
}
