/*
 * Answers per-device flag queries against a state dictionary supplied through SetStates. Each
 * query method looks up the matching entry with FindStates and reads one flag from it.
 */
using System.Collections.Generic;

/// <summary>
/// Looks up state flags of devices by address and device type.
/// </summary>
public class DeviceStateRegistry
{
    private Dictionary<DeviceAddress2, DeviceStates> _states = new Dictionary<DeviceAddress2, DeviceStates>();

    public void SetStates(Dictionary<DeviceAddress2, DeviceStates> states)
    {
        // The registry keeps the caller's dictionary itself, so later changes to it show up in
        // queries. Passing null makes every later query throw.
        _states = states;
    }

    public bool IsActive(DeviceAddress2 device)
    {
        DeviceStates states = FindStates(device);
        // A device with no matching entry, or whose entry holds null, reads as false. The other
        // query methods follow the same rule.
        return states != null && states.IsActive;
    }

    public bool IsEnabled(DeviceAddress2 device)
    {
        DeviceStates states = FindStates(device);
        return states != null && states.IsEnabled;
    }

    public bool IsLocked(DeviceAddress2 device)
    {
        DeviceStates states = FindStates(device);
        return states != null && states.IsLocked;
    }

    public bool IsFaulted(DeviceAddress2 device)
    {
        DeviceStates states = FindStates(device);
        return states != null && states.IsFaulted;
    }

    public bool IsOverridden(DeviceAddress2 device)
    {
        DeviceStates states = FindStates(device);
        return states != null && states.IsOverridden;
    }

    public bool IsReady(DeviceAddress2 device)
    {
        DeviceStates states = FindStates(device);
        return states != null && states.IsReady;
    }

    private DeviceStates FindStates(DeviceAddress2 device)
    {
        foreach (KeyValuePair<DeviceAddress2, DeviceStates> entry in _states)
        {
            // Matches Address and DeviceType by value instead of using the dictionary's own key
            // lookup. If several entries match, the first one in enumeration order wins.
            if (entry.Key.Address == device.Address && entry.Key.DeviceType == device.DeviceType)
            {
                return entry.Value;
            }
        }
        return null;
    }
}
