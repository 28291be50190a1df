/*
 * Declares asynchronous operations that enable, pair, reset and assign channels to devices,
 * keypads, satellites and networks, and report whether a lamp is on.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

public interface IEnablementService
{
    Task UpdateTransmitPower(Satellite satellite);

    Task EnableKeypad(Keypad keypad);

    Task UpdateSatelliteTransmitPower(DistributedController satellite);

    Task EnableDevice(Device device);

    /// <summary>
    /// The only member here that returns void rather than a Task, so callers cannot await it.
    /// </summary>
    void RefreshNetwork(Satellite satellite);

    Task EnableNetwork(Network network);

    /// <summary>
    /// Takes lamp identifiers as a List of ushort, the same type as the emitter in the broadcast
    /// test.
    /// </summary>
    Task AssignDeviceChannels(Device device, Group group, List<ushort> lampIds);

    Task TestGroupBroadcastAckAsync(Device device, ushort emitter, List<ushort> lampIds);

    Task ResetDeviceState(Device device);

    Task ResetNetwork(Network network);

    Task<bool> IsLampOn(Lamp lamp);

    Task PairDevice(Device dev);

    Task UnpairDevice(Device dev);

    Task IdentifyDevice(Device dev);
}
