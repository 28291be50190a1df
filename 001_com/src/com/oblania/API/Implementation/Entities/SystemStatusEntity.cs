/*
 * Shapes the JSON of a system status report: publishing and firmware flags plus lists of
 * per-device warnings and publishing errors.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class DeviceWarningEntity
    {
        public Guid DeviceId { get; set; }

        public int DeviceWarning { get; set; }
    }

    [JsonObject(MemberSerialization.OptOut)]
    public class SystemStatusEntity
    {
        public bool PublishingComplete { get; set; }

        public bool FirmwareNeedsUpdate { get; set; }

        /// <summary>
        /// With no initializer, this list stays null when the JSON leaves it out.
        /// </summary>
        public List<DeviceWarningEntity> DeviceWarnings { get; set; }

        public List<PublishingErrorEntity> PublishingErrors { get; set; }
    }
}
