/*
 * Builds the unsupported-chip error for a Lamp. It passes the message and four empty strings to
 * ErrorBase, then sets the report, the long description, a log message formatted with the lamp's
 * name, and a contact action.
 */
using System;
using Oblania.Data.Entities;
using Oblania.Utils;

namespace Oblania.UI.Reporting
{
    [System.ComponentModel.Description("Unsupported Lamp Color Tune Chip")]
    public class UnsupportedParK3150<T> : ErrorBase<T> where T : Lamp
    {
        public UnsupportedParK3150(T target, String message = "") : base(target, message, "", "", "", "")
        {
            GenerateReport = GenerateReportInternal();

            LocalizedLongDescription = Strings.UnsupportedParK3150Long;

            LocalizedMessage = String.Format(Strings.UnsupportedParK3150Log, target.Name);
            LocalizedActionMessage = Strings.ContactOblania;
        }
    }
}
