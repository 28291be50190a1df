using System;
using NHibernate.Engine;

namespace Oblania.Data
{
    /// <summary>
    /// Keeps a clock corrected toward server time, for timestamps that must agree with the server.
    /// </summary>
    public static class ServerTime
    {
        private static TimeSpan _offset = TimeSpan.Zero; // this will be populated, with the server time offset once we connect to the server

        public static void SetServerOffset(DateTime timeOnServer)
        {
            // The offset is server time minus local UTC. For example, a server at 12:00:05 and a
            // local clock at 12:00:00 give an offset of +5 s. The argument must be in UTC for this
            // to hold.
            _offset = timeOnServer - DateTime.UtcNow;
        }

        public static DateTime Now
        {
            get
            {
                // Until SetServerOffset is called, this is plain local UTC.
                return DateTime.UtcNow.Add(_offset);
            }
        }
    }
}
