/*
 * Usage record that ties one device Id to a start and end time with energy, run-time and circadian
 * run-time totals, built only into DeviceUsageData.
 */
using System;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class DeviceUsageDataEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] { typeof(DeviceUsageData) }; }
        }

        public Guid DeviceId { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public double EnergyConsumption { get; set; }

        public double RunTime { get; set; }
        public double CircadianRunTime { get; set; }

        public override bool Equals(object o)
        {
            DeviceUsageDataEntity duade_someso = o as DeviceUsageDataEntity;
            if (duade_someso == null) return false;

            // Every field takes part, and the doubles compare exactly, so 1.0 and 1.0000001
            // differ. DateTime.Equals compares ticks only, so equal times with a different Kind
            // still match.
            return base.Equals(duade_someso) && DeviceId.Equals(duade_someso.DeviceId) && StartDate.Equals(duade_someso.StartDate) && EndDate.Equals(duade_someso.EndDate) && EnergyConsumption.Equals(duade_someso.EnergyConsumption) && RunTime.Equals(duade_someso.RunTime) && CircadianRunTime.Equals(duade_someso.CircadianRunTime);
        }
    }
}
