/*
 * Builds one text block from a caller message and an exception's message, data, stack trace and
 * source, then appends any inner exception.
 */
using System;

internal class ExceptionFormatter
{
  public static string FormatExceptionDetails(Exception ex, string message = "")
  {
    var msg = $"{message}{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.Data}{Environment.NewLine}{ex.StackTrace}{Environment.NewLine}{ex.Source}{Environment.NewLine}";
    if (ex.InnerException != null)
    {
        // Exception.ToString on the inner exception already includes its type, message and stack
        // trace.
        msg = $"{msg}{Environment.NewLine}{ex.InnerException}{Environment.NewLine}{ex.InnerException.Data.ToString()}";
    }
    return msg;
  }
}
