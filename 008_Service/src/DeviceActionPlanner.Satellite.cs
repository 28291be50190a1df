using System.Linq;
using Oblania.Data.Entities;

static partial class DeviceActionPlanner
{
    /// <summary>
    /// A satellite's lamps take their triac dimmer mode on their channels of the satellite, in the
    /// same form a lamp takes its own (BuildControlFixtureForBaseLamp).
    /// </summary>
    private static CommandPublisher BuildControlFixtureForBaseSatellite(Satellite baseSatellite)
    {
        CommandPublisher result = new CommandPublisher();

        foreach (Lamp lamp in baseSatellite.ProvisionedLamps.OrderBy(l => l.Channel))
        {
            result.Queue(baseSatellite, CpuMessageBuilder.TriacControl(DeviceExtensions.LampControlTarget(lamp), lamp.TriacSetting));
        }

        return result;
    }
}
