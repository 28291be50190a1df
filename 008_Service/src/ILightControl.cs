/*
 * Declares asynchronous lighting operations. These apply state to lamps with optional satellites,
 * and set light content on a target, device or group, with optional source content, fade and
 * timestamp. They also set group and dimmer levels, check a device's status for a frequency and
 * colour settings, and ping a device.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

public interface ILightControl
{
    Task<IEnumerable<DeviceResult<Device>>> ApplyToLampsAsync(IEnumerable<Lamp> lamps, IEnumerable<Satellite> sats = null);
    Task SetLightContentAsync(LightContent dest, LightContent src = null, bool clucky = false, ushort fadeRate = 0, uint nTimestamp = 0, bool mimic = true);
    Task SetDeviceContentAsync(Device dev, LightContent cp, LightContent cp_from = null, bool clucky = false, ushort fadeRate = 0, uint nTimestamp = 0);
    Task SetGroupContentAsync(Group g, LightContent cp, LightContent cp_src = null, bool clucky = false, ushort fade = 0, uint nTimestamp = 0);
    Task SetGroupLevelAsync(Group g, double d, bool b, bool bSenseColor = false, ushort fade = 0, uint ts = 0);
    Task SetDimmerLevelAsync(Dimmer dim, double d, bool bSenseColor = false, ushort fade = 0, uint ts = 0);
    Task<bool> CheckStatusAsync(Device dev, ushort nFrequency, ColorSettings colorSettings);
    Task PingDeviceAsync(Device device);
}
