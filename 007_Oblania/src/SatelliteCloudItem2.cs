/*
 * Adds to DeviceItem a typed reference to the same SatelliteCloud passed to the base, so callers
 * reach cloud-specific members without casting.
 */
using System;
using System.Collections.Generic;
using Oblania.Data.Entities;

public class SatelliteCloudItem2 : DeviceItem
{
    public SatelliteCloud CloudDevice { get; }

    public SatelliteCloudItem2(
        SatelliteCloud cloudDevice,
        Func<Device, IEnumerable<string>> stateV2Func,
        AppContext appContext)
        : base(
              cloudDevice,
              stateV2Func,
              appContext)
    {
        this.CloudDevice = cloudDevice;
    }
}
