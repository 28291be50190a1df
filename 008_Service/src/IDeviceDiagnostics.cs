/*
 * Declares asynchronous maintenance actions on one device, and a satellite online check yielding a
 * bool.
 */
using System.Threading.Tasks;

using Oblania.Data.Entities;

public interface IDeviceDiagnostics
{
    Task PingDevice(Device device);

    Task ResetDevice(Device device);

    Task UpdateDeviceFirmware(Device device);

    Task RebootDevice(Device device);

    Task<bool> IsSatelliteOnline(Satellite satellite);
}
