using System;
using System.Text;

namespace Oblania.Data.Services
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The exception's type, message and stack trace, then the same for each inner exception,
        /// every line after the first indented by one more step of indent.
        /// </summary>
        public static string ToDetailString(this Exception exception, string indent)
        {
            var text = new StringBuilder();
            string prefix = "";
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                text.Append(prefix).Append(ex.GetType().FullName).Append(": ").Append(ex.Message).Append(Environment.NewLine);
                if (ex.StackTrace != null)
                {
                    text.Append(prefix).Append(ex.StackTrace).Append(Environment.NewLine);
                }
                prefix += indent;
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// Debug log of the data layer, written through System.Diagnostics.Trace.
    /// </summary>
    internal class Logger
    {
        private static readonly Logger _instance = new Logger();

        public static Logger Instance
        {
            get { return _instance; }
        }

        public void LogDebug(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, "Debug");
        }
    }
}
