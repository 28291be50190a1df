/*
 * Presents a single DeviceController as a full device registry: every device, network and group
 * lookup returns that one controller whatever the argument, and enumerating the scope yields only
 * it. Power and reset requests finish at once without reaching any device. A task scheduler is
 * created on first request and shared by all callers. ReleaseAll, also run by Dispose, closes the
 * controller and drops the scheduler, so a later request builds a new one.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Collections.Generic;
using System.Threading.Tasks.Schedulers;
using Oblania.Data.Entities;

public class LightingScope : IDeviceRegistry, IEnumerable<DeviceController>, IDisposable
{
    private readonly DeviceController controller;
    /// <summary>
    /// One-element array around controller, used by group lookups and enumeration so they agree
    /// with the single-controller lookups.
    /// </summary>
    private readonly IEnumerable<DeviceController> controllers;
    private TaskScheduler scheduler;

    public LightingScope(DeviceController deviceController)
    {
        controller = deviceController;
        controllers = new[] {deviceController};
    }

    public LightingScope(DeviceController deviceController, Network network) : this(deviceController)
    {
        // Stays null when the one-argument constructor is used; AllNetworks then returns a list
        // holding null.
        this.ParentNetwork = network;
    }

    public Network ParentNetwork { get; set; }

    public bool IsActive => false;

    public bool IsReady(Device device)
    {
        return true;
    }

    /// <summary>
    /// Gets the controller that manages a device.
    /// </summary>
    /// <param name="dev">The device.</param>
    /// <returns>The controller.</returns>
    public DeviceController this[Device dev] => FindForDevice(dev);

    /// <summary>
    /// Gets the controller that manages a network.
    /// </summary>
    /// <param name="net">The network.</param>
    /// <returns>The controller.</returns>
    public DeviceController this[Network net] => FindForNetwork(net);

    public TaskScheduler GetScheduler(DeviceController deviceController)
    {
        // The argument is ignored: the first call creates the scheduler, and each later call gets
        // the same instance until ReleaseAll clears it.
        return scheduler ?? (scheduler = new QueuedTaskScheduler(1));
    }

    /// <summary>
    /// Gets the set of controller that manages devices within a group.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <returns>The controller set.</returns>
    public IEnumerable<DeviceController> this[Group group] => FindForGroup(group);

    public DeviceController FindForDevice(Device device)
    {
        return controller;
    }

    public DeviceController FindForDevice(Device device, ReadMode mode)
    {
        return controller;
    }

    public DeviceController FindForNetwork(Network network)
    {
        return controller;
    }

    public DeviceController FindForNetwork(Network network, ReadMode mode)
    {
        return controller;
    }

    IEnumerable<DeviceController> ILightingService.FindForGroup(Group group) => FindForGroup(group);

    public IEnumerable<DeviceController> FindForGroup(Group group)
    {
        return controllers;
    }

    public IEnumerator<DeviceController> GetEnumerator()
    {
        return controllers.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return controllers.GetEnumerator();
    }

    public IEnumerable<Network> AllNetworks
    {
        get
        {
            var nets = new List<Network>();
            // Always exactly one entry, so with no parent network the result is a one-element list
            // containing null, not an empty list.
            nets.Add(ParentNetwork);
            return nets;
        }
    }

    public IEnumerable<Network> ConnectedNetworks => new List<Network>();

    public Task SetPowerAsync(Device device, bool on, bool immediate = false)
    {
        // Returns an already-completed task, so awaiting callers resume at once and nothing is
        // sent to the device.
        return Task.FromResult(false);
    }

    public Task SetPowerAsync(IEnumerable<Device> devices, bool on)
    {
        return Task.FromResult(false);
    }

    public Task SetPowerAsync(Network network, bool on)
    {
        return Task.FromResult(false);
    }

    public Task ResetAllAsync(bool powerOn, bool resetContent, bool force = false, int attempts = 2, bool silent = false)
    {
        return Task.FromResult(false);
    }

    public Task SetPowerAsync(IEnumerable<Network> networks, bool on)
    {
        return Task.FromResult(false);
    }

    public void Dispose()
    {
        ReleaseAll();
    }

    public void ReleaseAll()
    {
        controller.Close();
        // The type test is false while scheduler is null, so releasing a scope that never handed
        // out a scheduler only closes the controller.
        if (scheduler is QueuedTaskScheduler)
        {
            ((QueuedTaskScheduler) scheduler).Dispose();
            // Clearing the field lets GetScheduler create a fresh scheduler instead of returning
            // the disposed one.
            scheduler = null;
        }
    }
}
