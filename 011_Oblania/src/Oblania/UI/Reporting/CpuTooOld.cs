/*
 * Builds an error entry for a device with an unsupported CPU. It passes the message and four empty
 * strings to ErrorBase, then sets the severity, the report, the long description and a contact
 * action. Only Satellite and Keypad targets get a log message, formatted with their ImxVersion and
 * name.
 */
using Oblania.Data.Entities;
using Oblania.Utils;
using System;

namespace Oblania.UI.Reporting
{
    [System.ComponentModel.Description("Unsupported CPU Chip")]
    public class CpuTooOld<T> : ErrorBase<T> where T : Device
    {
        public CpuTooOld(T target, String message = "") : base(target, message, "", "", "", "")
        {
            Severity = Utils.Reporting.ErrorCondition.CpuTooOld;
            GenerateReport = GenerateReportInternal();
            LocalizedLongDescription = Strings.CpuTooOldLong;
            LocalizedActionMessage = Strings.ContactOblania;

            if (target is Satellite)
                LocalizedMessage = String.Format(Strings.CpuTooOldLog, (target as Satellite).ImxVersion, target.Name);

            if (target is Keypad)
                LocalizedMessage = String.Format(Strings.CpuTooOldLog, (target as Keypad).ImxVersion, target.Name);
        }
    }
}
