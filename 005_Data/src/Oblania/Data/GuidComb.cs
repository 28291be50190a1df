using System;

namespace Oblania.Data
{
    /// <summary>
    /// Utility for generating time-combined GUIDs.
    /// </summary>
    public static class GuidComb
    {
        /// <summary>
        /// Generate a new GUID, by combining a random GUID and Now.Ticks
        /// </summary>
        /// <returns>GUID</returns>
        public static Guid Gen()
        {
            byte[] timebytes = BitConverter.GetBytes(DateTime.Now.Ticks);
            byte[] guidbytes = Guid.NewGuid().ToByteArray();

            // Copies ticks bytes 1–6 into GUID bytes 9–14. The lowest and highest tick bytes are
            // dropped, and GUID byte 15 stays random. DateTime.Now is local time.
            Array.Copy(timebytes, timebytes.Length - 7, guidbytes, guidbytes.Length - 7, 6);

            return new Guid(guidbytes);
        }
    }
}
