using System;
using System.Collections.Generic;
using Oblania.Controller.Response;

/// <summary>
/// The controller NetworkDeviceSynchronizer is handed: the calls it makes, in the argument order
/// of 004's IDeviceController (retries, channel, four routing options it passes as null, timeout,
/// found-device callback, delay).
/// </summary>
public interface IKController
{
    GenericHandler sendConnect(byte retries, ushort channel, object cache, object routeOptions, object action, object schedule, int timeoutMilliseconds, Action<DeviceAddress> onFound, int delayMilliseconds, bool includeAll);

    GenericHandler sendDiscovery(byte retries, ushort channel, object cache, object routeOptions, object action, object schedule, int timeoutMilliseconds, Action<DeviceAddress> onFound, int delayMilliseconds);

    /// <summary>The devices that answered discovery on the network.</summary>
    MetaDeviceDescriptors sendDiscoveryGetResult(NetworkParameters network, byte retries, ushort channel, object cache, object routeOptions, object action, object schedule, int timeoutMilliseconds);

    /// <summary>Power-cycles the device through the network (IDeviceController.Subscribe's shape: three values, the
    /// routing options, two flags).</summary>
    GenericHandler sendResetPowerCycle(DeviceAddress device, NetworkParameters network, ushort value0, ushort value1, ushort value2, object cache, object routeOptions, object action, object schedule, bool retain, bool waitForResponse);
}

/// <summary>A discovery result: complete once every device has answered.</summary>
public class MetaDeviceDescriptors : GenericHandler
{
    public List<DongleSession> allDevices = new List<DongleSession>();
}

/// <summary>
/// A device on the USB dongle's network, by its long (EUI-64) address; partial: the dongle screens add what they
/// call.
/// </summary>
public partial class DongleSession
{
    public ulong longAddress;
}
