/*
 * Declares state tracking for DeviceItem entries: reset, track, active and paused flags set singly
 * or in bulk, and a text label.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IStateTracker
{
    Task Reset();

    Task Track(IEnumerable<DeviceItem> items);

    /// <summary>
    /// active is false when omitted.
    /// </summary>
    Task SetActive(DeviceItem item, bool active = false);

    Task SetPaused(DeviceItem item, bool paused);

    Task SetPausedAll(IEnumerable<DeviceItem> items, bool paused);

    string GetLabel(DeviceItem item);
}
