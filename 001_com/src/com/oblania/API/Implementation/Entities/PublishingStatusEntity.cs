/*
 * Progress report for a publishing run: running, success and cancelled flags, the current stage,
 * device counts and per-device error codes, built only into PublishingStatus.
 */
using System;
using System.Collections.Generic;
using com.oblania.API.Implementation.Entities;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PublishingErrorEntity
    {
        /// <summary>
        /// These are public fields rather than properties; opt-out serialization writes them as
        /// well.
        /// </summary>
        public Guid DeviceId;
        public Int32 ErrorCode;
    }


    [JsonObject(MemberSerialization.OptOut)]
    public class PublishingStatusEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new Type[] { typeof(PublishingStatus) }; }
        }

        public bool IsRunning { get; set; }

        public bool Success { get; set; }

        public bool Cancelled { get; set; }

        public Int32 CurrentStage { get; set; }
        public Int32 TotalDeviceCount { get; set; }
        public Int32 StageDeviceCount { get; set; }
        public Int32 StageDevicesCompleted { get; set; }

        public List<PublishingErrorEntity> Errors { get; set; }

        public override bool Equals(object de_o)
        {
            PublishingStatusEntity pse = de_o as PublishingStatusEntity;
            if (pse == null) return false;

            // Any PublishingStatusEntity argument, the instance itself included, ends in
            // InvalidOperationException; only null or another type returns false.
            throw new InvalidOperationException();
        }
    }
}
