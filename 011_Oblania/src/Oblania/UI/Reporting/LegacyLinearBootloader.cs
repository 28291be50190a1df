/*
 * Builds the legacy-bootloader error for a Satellite. It passes the message and four empty strings
 * to ErrorBase, then sets the severity, the report, the long description and a log message
 * formatted with the target's name.
 */
using System;
using Oblania.Data.Entities;
using Oblania.Utils;

namespace Oblania.UI.Reporting
{
    [System.ComponentModel.Description("Linear has legacy bootloader")]
    public class LegacyLinearBootloader<T> : ErrorBase<T> where T : Satellite
    {
        public LegacyLinearBootloader(T target, String message = "") : base(target, message, "", "", "", "")
        {
            Severity = Utils.Reporting.ErrorCondition.LegacyLinearBootloader;
            GenerateReport = GenerateReportInternal();

            LocalizedLongDescription = Strings.LegacyLinearBootloaderLong;

            LocalizedMessage = String.Format(Strings.LegacyLinearBootloaderLog, target.Name);
        }
    }
}
