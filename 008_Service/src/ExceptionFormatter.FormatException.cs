/*
 * Builds one text block from the caller's extra text and an exception's message, data, stack trace
 * and source, adding the inner exception when present.
 */
using System;

/// <summary>
/// Formats an exception and its details as text.
/// </summary>
internal class ExceptionFormatter
{
    public static string FormatException(Exception ex, string extendedInformation = "")
    {
        string txt = extendedInformation + "\n" + ex.Message + "\n" + ex.Data + "\n" + ex.StackTrace + "\n" + ex.Source + "\n";
        if(ex.InnerException != null)
        {
            // Concatenating the inner exception uses its ToString, which includes its type,
            // message and stack trace.
            txt += Environment.NewLine + ex.InnerException + Environment.NewLine + ex.InnerException.Data.ToString();
        }
        return txt;
    }
}
