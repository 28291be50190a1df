/*
 * Groups a sender, a sequence of DeviceChannel members and a DeviceItem key into one object.
 */
using System.Collections.Generic;

internal partial class CacheLoader
{
    private sealed partial class DeviceEnumerationState
    {
        public unnshajbsc Sender;

        public IEnumerable<DeviceChannel> Members;

        public DeviceItem Key;

        public DeviceEnumerationState()
        {
        }
    }
}
