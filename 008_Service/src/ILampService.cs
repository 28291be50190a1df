/*
 * Declares lamp and device channel operations, including lookups of logical addresses for a device
 * by group or by emitter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data.Entities;

public interface ILampService
{
    Task SetLampGroup(Lamp targetLamp, Group source);

    void ClearDeviceLinks(Device satellite);

    /// <summary>
    /// The addresses come back as a HashSet, so each address appears only once.
    /// </summary>
    Task<HashSet<ushort>> GetLogicalAddressesAsync(Device satellite, Group @group);

    Task<HashSet<ushort>> GetLogicalAddressesForGroupAsync(Device satellite, ushort emitter);

    Task SetDeviceChannel(Device satellite, ushort emitter);

    Task SetDeviceChannelList(Device satellite, ushort emitter, List<ushort> lampIds);
}
