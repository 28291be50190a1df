/*
 * Declares an enumerable, disposable registry of DeviceController objects that also serves as an
 * ILightingService. It finds controllers by device, network or group, optionally with a ReadMode.
 * It also lists connected and all networks, gives a task scheduler per controller, reports whether
 * a device is ready, and powers, resets or releases devices and networks, with a choice of using
 * the cloud.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

public interface IDeviceRegistry : IEnumerable<DeviceController>, ILightingService, IDisposable
{
    bool IsActive { get; }
    DeviceController FindForDevice(Device dev);
    DeviceController this[Device dev] { get; }
    DeviceController FindForDevice(Device dev, ReadMode pres);
    DeviceController FindForNetwork(Network net);
    DeviceController this[Network net] { get; }
    DeviceController FindForNetwork(Network net, ReadMode pres);
    IEnumerable<DeviceController> FindForGroup(Group group);
    IEnumerable<DeviceController> this[Group group] { get; }

    IEnumerable<Network> ConnectedNetworks { get; }
    IEnumerable<Network> AllNetworks { get; }

    TaskScheduler GetScheduler(DeviceController dev);

    bool IsReady(Device dev);

    Task SetPowerAsync(Device dev, bool useCloud, bool failSafe = false);

    Task SetPowerAsync(IEnumerable<Device> devs, bool useCloud);

    Task SetPowerAsync(Network net, bool useCloud);

    Task SetPowerAsync(IEnumerable<Network> net, bool useCloud);

    Task ResetAllAsync(bool useCloud, bool silent, bool raw = false, int timeout = 2, bool allowCleanUp = false);

    void ReleaseAll();
}
