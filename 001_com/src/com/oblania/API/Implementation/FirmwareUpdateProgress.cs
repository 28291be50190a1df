/*
 * Exposes a firmware update progress snapshot and its per-target errors as read-only views over
 * entity objects. FirmwareUpdateProgress wraps each error entity in a FirmwareUpdateError the
 * first time Errors is read and keeps that list. PrintAsDebugString reads the same properties and
 * errors to build a newline-separated text dump.
 */
using System;
using System.Collections.Generic;

namespace com.oblania.API.Implementation
{
    class FirmwareUpdateError : IFirmwareUpdateError
    {
        Entities.FirmwareUpdateErrorEntity _entity;
        public FirmwareUpdateError(Entities.FirmwareUpdateErrorEntity entity)
        {
            _entity = entity;
        }
        public Int32 TargetLogical { get { return _entity.TargetLogical; } }
        /// <summary>
        /// The entity value is cast to the TargetChip enum without validation, so a number with no
        /// named member passes through as an unnamed enum value.
        /// </summary>
        public Oblania.Types.TargetChip TargetChip { get { return (Oblania.Types.TargetChip)_entity.TargetChip; } }
        public Int32 TargetChannel { get { return _entity.TargetChannel; } }
        public Int32 ErrorStatus { get { return _entity.ErrorStatus; } }
    }
    class FirmwareUpdateProgress : IFirmwareUpdateProgress
    {
        Entities.FirmwareUpdateProgressEntity _entity;
        /// <summary>
        /// Cache for Errors; null means the wrapper list has not been built yet.
        /// </summary>
        List<IFirmwareUpdateError> _errors;
        public FirmwareUpdateProgress(Entities.FirmwareUpdateProgressEntity entity)
        {
            _entity = entity;
            _errors = null;
        }

        public bool IsRunning { get { return _entity.IsRunning; } }
        public bool Success { get { return _entity.Success; } }
        public bool Fail { get { return _entity.Fail; } }
        public Int32 CurrentTargetIndex { get { return _entity.CurrentTargetIndex; } }
        public Int32 TotalTargets { get { return _entity.TotalTargets; } }
        public Int32 TargetLogical { get { return _entity.TargetLogical; } }
        public Oblania.Types.TargetChip TargetChip { get { return (Oblania.Types.TargetChip)_entity.TargetChip; } }
        public Int32 TargetPercentComplete { get { return _entity.TargetPercentComplete; } }
        public List<IFirmwareUpdateError> Errors
        {
            get
            {
                // Built once: changes to the entity's error list after the first read are not
                // reflected in the returned list.
                if (_errors != null)
                    return _errors;
                _errors = new List<IFirmwareUpdateError>();
                // A null entity error list yields an empty list rather than null, so callers can
                // iterate the result without a null check.
                if(_entity.Errors != null)
                {
                    foreach (var err in _entity.Errors)
                        _errors.Add(new FirmwareUpdateError(err));
                }
                return _errors;
            }
        }

        /// <summary>
        /// Concatenates one Name:value line per property; bool values print as True or False.
        /// </summary>
        public virtual string PrintAsDebugString()
        {
            var ret = "";
            ret += "IsRunning:" + IsRunning + "\n";
            ret += "Success:" + Success + "\n";
            ret += "Fail:" + Fail + "\n";
            ret += "CurrentTargetIndex:" + CurrentTargetIndex + "\n";
            ret += "TotalTargets:" + TotalTargets + "\n";
            ret += "TargetLogical:" + TargetLogical + "\n";
            ret += "TargetChip:" + TargetChip + "\n";
            ret += "TargetPercentComplete:" + TargetPercentComplete + "\n";
            // The error count is written without a label, followed by four lines per error, so two
            // errors add 1 count line plus 8 detail lines.
            ret += Errors.Count + "\n";
            foreach (var err in Errors)
            {
                ret += "TargetLogical:" + err.TargetLogical + "\n";
                ret += "TargetChip:" + err.TargetChip + "\n";
                ret += "TargetChannel:" + err.TargetChannel + "\n";
                ret += "ErrorStatus:" + err.ErrorStatus + "\n";
            }
            return ret;
        }
    }
}
