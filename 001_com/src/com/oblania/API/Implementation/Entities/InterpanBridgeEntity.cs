/*
 * Link record from a source Id to an Id in another PAN, built into an InterpanBridge or
 * InterpanBridgeScene and compared by base identity only.
 */
using System;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class InterpanBridgeEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] {typeof (InterpanBridge), typeof(InterpanBridgeScene)}; }
        }

        public Guid SourceId { get; set; }

        public Guid DestinationPAN { get; set; }
        public Guid DestinationId { get; set; }
    }
}
