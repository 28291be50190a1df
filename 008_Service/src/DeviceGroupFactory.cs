/*
 * Builds IRecordCollection instances: a wrapper around one record, a registry with null settings,
 * or a registry filled from a project's light devices. Both load methods filter the project's
 * lights and pass them to BuildGroupAsync, whose flag picks the registry type before each device
 * gets status None and the group is flushed once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Controller;

public class DeviceGroupFactory
{
    public static IRecordCollection CreateGroup(ItemRecord record)
    {
        return new SingleItemSource(record);
    }

    public static async Task<IRecordCollection> LoadGroupAsync(BridgeSettings settings, Project project)
    {
        // The as cast turns entries that are not DeviceItem into null, and the query is lazy, so
        // it only runs inside BuildGroupAsync's loop.
        var lightHashSet = project.Devices.Where(ret => ret.TypeOfDevice == Controller.DeviceTypes.LIGHT).Select(ret => ret as DeviceItem);

        return await BuildGroupAsync(settings, project, lightHashSet, true);
    }

    public static async Task<IRecordCollection> LoadGroupAsyncNoFlag(BridgeSettings settings, Project project)
    {
        var lightHashSet = project.Devices.Where(ret => ret.TypeOfDevice == Controller.DeviceTypes.LIGHT).Select(ret => ret as DeviceItem);

        return await BuildGroupAsync(settings, project, lightHashSet, false);
    }

    public static IRecordCollection CreateEmptyGroup()
    {
        return new DeviceRegistry(null);
    }

    public static async Task<IRecordCollection> BuildGroupAsync(BridgeSettings settings, Project project, IEnumerable<DeviceItem> devices, bool includeDefaults = true)
    {
        // MqttMessageSender is stored in a DeviceRegistry variable, so both branches go through
        // the same DeviceRegistry calls below.
        DeviceRegistry group = includeDefaults ? new DeviceRegistry(settings) : new MqttMessageSender(settings);

        foreach (DeviceItem device in devices)
        {
            group.SetStatus(device, DeviceStatusCode.N4StatusCode.None);
        }

        // Flush runs once, after every status has been set.
        await group.Flush(false, true, false, 2, false);

        return group;
    }
}
