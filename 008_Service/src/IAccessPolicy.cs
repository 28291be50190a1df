/*
 * Declares yes-or-no access checks for a device or a group, judged against a controller and the
 * groups, satellites and keypads passed in.
 */
using System.Collections.Generic;

using Oblania.Data.Entities;

public interface IAccessPolicy
{
    /// <summary>
    /// The device argument is optional and is null when omitted.
    /// </summary>
    bool IsDeviceAllowed(DeviceController controller, IEnumerable<Group> groups, IEnumerable<Satellite> satellites, IEnumerable<Keypad> keypads, Device device = null);

    bool IsGroupAllowed(DeviceController controller, IEnumerable<Group> groups, IEnumerable<Satellite> satellites);

    bool IsDeviceInGroups(DeviceController controller, Device device, IEnumerable<Group> groups, IEnumerable<Satellite> satellites, IEnumerable<Keypad> keypads);
}
