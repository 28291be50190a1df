using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>
/// The controllers behind an open installation's lamps, as the lamp control (LightingViewModel.Controller) sends
/// through them: every controller (a scene fade goes to each), the one that reaches a device (a keypad's faceplate is
/// read through it) and those that reach a group's devices. Each controller is the lamp gateway the screens call.
/// 008's hub registry (IDeviceRegistry: CloudHub, LightingScope) holds them.
/// </summary>
public interface ILightingService : IEnumerable<DeviceController>
{
    DeviceController this[Device device] { get; }

    IEnumerable<DeviceController> this[Group group] { get; }

    /// <summary>The controllers that reach the group's devices (IDeviceRegistry.FindForGroup).</summary>
    IEnumerable<DeviceController> FindForGroup(Group group);
}
