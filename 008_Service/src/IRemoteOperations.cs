/*
 * Declares remote calls: fetching device pages, sending messages, transferring values to a device
 * or an item group, scheduling alarm entries, opening a device with a callback, and acknowledging.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IRemoteOperations
{
    Task<IEnumerable<DeviceResult<Device>>> FetchPages(IEnumerable<ChildDevice> devices, IEnumerable<DeviceGroup> groups = null);

    /// <summary>
    /// Omitted arguments mean no expected reply, no acknowledgement, a timeout of 0, zero attempts,
    /// and waiting for completion.
    /// </summary>
    Task SendMessage(ConnectionKind request, ConnectionKind expected = null, bool expectAck = false, ushort timeout = 0, uint attempts = 0u, bool wait = true);

    Task Transfer(Device device, ConnectionKind value, ConnectionKind expected = null, bool expectAck = false, ushort timeout = 0, uint attempts = 0u);

    Task Transfer(ItemGroup group, ConnectionKind value, ConnectionKind expected = null, bool expectAck = false, ushort timeout = 0, uint attempts = 0u);

    /// <summary>
    /// This overload takes a double value and a required expectResponse flag in place of an
    /// expected ConnectionKind.
    /// </summary>
    Task Transfer(ItemGroup group, double value, bool expectResponse, bool expectAck = false, ushort timeout = 0, uint attempts = 0u);

    Task Schedule(AlarmEntry entry, double value, bool expectAck = false, ushort timeout = 0, uint attempts = 0u);

    Task<bool> TryOpen(Device device, ushort timeout, Callback callback);

    Task Acknowledge(Device device);
}
