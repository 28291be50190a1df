/*
 * Satisfies the light-control contract without doing any work: each method returns an
 * already-completed task and ignores its arguments, so content, level and power requests change
 * nothing.
 */
using Oblania.Data.Entities;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Collections.Generic;

public class LightingService : ILightControl
{
    public Task<IEnumerable<DeviceResult<Device>>> ApplyToLampsAsync(IEnumerable<Lamp> lamps, IEnumerable<Satellite> satellites = null)
    {
        // Completes with an empty result list rather than null, so callers can enumerate the
        // result without a null check.
        return Task.FromResult(new List<DeviceResult<Device>>() as IEnumerable<DeviceResult<Device>>);
    }

    public Task SetDeviceContentAsync(Device device, LightContent content, LightContent previous = null, bool force = false, ushort fadeTime = 0, uint delay = (uint) 0)
    {
        // Task.FromResult(0) gives a completed Task<int> returned as a plain Task; the value 0 is
        // never visible to callers.
        return Task.FromResult(0);
    }

    public Task SetGroupContentAsync(Group group, LightContent content, LightContent previous = null, bool force = false, ushort fadeTime = 0, uint delay = (uint) 0)
    {
        return Task.FromResult(0);
    }

    public Task SetGroupLevelAsync(Group group, double level, bool on, bool force = false, ushort fadeTime = 0, uint delay = (uint) 0)
    {
        return Task.FromResult(0);
    }

    public Task SetDimmerLevelAsync(Dimmer dimmer, double level, bool force = false, ushort fadeTime = 0, uint delay = (uint) 0)
    {
        return Task.FromResult(0);
    }

    public Task<bool> CheckStatusAsync(Device device, ushort timeout, ColorSettings settings)
    {
        // Every status check succeeds, whatever the device, timeout or settings.
        return Task.FromResult(true);
    }

    public Task PingDeviceAsync(Device device)
    {
        return Task.FromResult(0);
    }

    public Task SetLightContentAsync(LightContent content, LightContent previous = null, bool force = false, ushort fadeTime = 0, uint delay = (uint) 0, bool all = true)
    {
        return Task.FromResult(0);
    }
}
