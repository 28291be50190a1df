/*
 * Builds this error for any Device target. It passes the message and four empty strings to
 * ErrorBase, then sets the severity, the report, the long description and a log message formatted
 * with the target's name.
 */
using System;
using Oblania.Data.Entities;
using Oblania.Utils;

namespace Oblania.UI.Reporting
{
    [System.ComponentModel.Description("Unsupported Satellite Color Tune Chip")]
    public class UnsupportedSatelliteK3150<T> : ErrorBase<T> where T : Device
    {
        public UnsupportedSatelliteK3150(T target, String message = "") : base(target, message, "", "", "", "")
        {
            Severity = Utils.Reporting.ErrorCondition.UnsupportedSatelliteK3150;
            GenerateReport = GenerateReportInternal();

            LocalizedLongDescription = Strings.UnsupportedSatelliteK3150Long;

            LocalizedMessage = String.Format(Strings.UnsupportedSatelliteK3150Log, target.Name);
        }
    }
}
