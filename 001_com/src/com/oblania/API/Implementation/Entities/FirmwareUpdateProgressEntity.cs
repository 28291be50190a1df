/*
 * Snapshot types for a firmware update run: overall flags, which target out of how many is in
 * progress and its percent complete, plus a list of per-target errors. Neither class derives from
 * BaseEntity, so they carry no Id or Type and ObjectFactory cannot build from them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class FirmwareUpdateErrorEntity
    {
        public Int32 TargetLogical { get; set; }

        public Int32 TargetChip { get; set; }

        public Int32 TargetChannel { get; set; }

        public Int32 ErrorStatus{ get; set; }
    }


    [JsonObject]
    public class FirmwareUpdateProgressEntity
    {
        public bool IsRunning { get; set; }

        public bool Success { get; set; }

        public bool Fail { get; set; }

        public Int32 CurrentTargetIndex { get; set; }

        public Int32 TotalTargets { get; set; }

        public Int32 TargetLogical { get; set; }

        public Int32 TargetChip { get; set; }

        public Int32 TargetPercentComplete { get; set; }

        public List<FirmwareUpdateErrorEntity> Errors { get; set; }
    }
}
