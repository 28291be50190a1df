/*
 * Stores an intensity value aimed at a group or a port group by id, serialized with Json.NET.
 * Without an opt-in attribute, public properties serialize by default under the keys intensity,
 * group_id and portgroup_id, while TargetGroup is skipped.
 */
using Oblania.Types;
using Newtonsoft.Json;
using System;

namespace Oblania.Data.Entities
{
    public class IntensityScalar : UpdatableItem, ISyncable
    {
        private Group targetGroup;

        private double scalarValue;

        private Guid targetGroupId;

        private Guid targetAIOFixtureId;

        [JsonProperty("intensity")]
        public virtual double scalar
        {
            get { return scalarValue; }
            set { scalarValue = value; }
        }

        [JsonProperty("group_id")]
        public Guid TargetGroupID
        {
            get { return targetGroupId; }
            set { targetGroupId = value; }
        }

        /// <summary>
        /// Setting this keeps TargetGroupID in step, with null storing Guid.Empty; after
        /// deserialization only the id comes back and this stays null.
        /// </summary>
        [JsonIgnore]
        public Group TargetGroup
        {
            get { return targetGroup; }
            set
            {
                targetGroup = value;
                TargetGroupID = targetGroup != null ? targetGroup.Id : Guid.Empty;
            }
        }

        [JsonProperty("portgroup_id")]
        public Guid TargetAIOFixtureID
        {
            get { return targetAIOFixtureId; }
            set { targetAIOFixtureId = value; }
        }

        /// <summary>
        /// Intensity starts at 0.0 until it is assigned.
        /// </summary>
        public IntensityScalar()
        {
            scalar = 0.0;
        }
    }
}
