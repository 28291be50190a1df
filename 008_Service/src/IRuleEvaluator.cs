/*
 * Declares three boolean checks of a DeviceHandle against item groups and device groups. Two of
 * them also take cache contexts and a device, and Evaluate lets callers omit the device.
 */
using System.Collections.Generic;

public interface IRuleEvaluator
{
    bool Evaluate(DeviceHandle handle, IEnumerable<ItemGroup> groups, IEnumerable<DeviceGroup> deviceGroups, IEnumerable<CacheContext> contexts, Device device = null);

    bool EvaluateBatch(DeviceHandle handle, IEnumerable<ItemGroup> groups, IEnumerable<DeviceGroup> deviceGroups);

    bool EvaluateWithContext(DeviceHandle handle, Device device, IEnumerable<ItemGroup> groups, IEnumerable<DeviceGroup> deviceGroups, IEnumerable<CacheContext> contexts);
}
