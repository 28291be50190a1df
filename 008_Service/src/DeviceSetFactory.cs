/*
 * Turns a set of devices into one BatchCoordinator. Each public method picks devices by their
 * roshagaeoh type or runtime class and builds a one-device batch for each pick. To do so, it
 * converts the device with DeviceProtocolHelpers.ToDeviceKey and passes the result and a flag to a
 * GroupFactory method, then merges every such batch into the result. The methods differ only in
 * which devices they pick and which GroupFactory method and flag they use, and an empty input
 * yields an empty batch.
 */
using System.Collections.Generic;
using System.Linq;
using NodaTime;

using Oblania.Controller;

internal static partial class DeviceSetFactory
{
    public static BatchCoordinator CreateTypeOneSet(ISet<Device> devices)
    {
        var batch = new BatchCoordinator();

        // Every LIGHT_BULB device must be a ChildDevice, because the typed foreach casts each one
        // and throws InvalidCastException otherwise.
        foreach (ChildDevice bulb in from device in devices where device.roshagaeoh == Controller.DeviceTypes.LIGHT_BULB select device)
        {
            batch.MergeFrom(CreateTypeOneBatch(bulb));
        }
        
        return batch;
    }

    public static BatchCoordinator CreateMixedSet(ISet<Device> devices)
    {
        var batch = new BatchCoordinator();

        foreach (ChildDevice bulb in from device in devices where device.roshagaeoh == Controller.DeviceTypes.LIGHT_BULB select device)
        {
            batch.MergeFrom(CreateMixedBatch(bulb));
        }

        // OfType filters by runtime class, so devices that are not DeviceItem are skipped without
        // error.
        foreach (var item in devices.OfType<DeviceItem>())
        {
            batch.MergeFrom(CreateItemMixedBatch(item));
        }

        return batch;
    }

    public static BatchCoordinator CreateTypeOneAndTwoSet(ISet<Device> devices)
    {
        var batch = new BatchCoordinator();

        foreach (ChildDevice bulb in from device in devices where device.roshagaeoh == Controller.DeviceTypes.LIGHT_BULB select device)
        {
            batch.MergeFrom(CreateTypeOneAndTwoBatch(bulb));
        }

        foreach (DeviceGroup group in from device in devices where device.roshagaeoh == Controller.DeviceTypes.LIGHT_GROUP select device)
        {
            batch.MergeFrom(CreateGroupBatch(group));
        }

        return batch;
    }

    public static BatchCoordinator CreateFromEntries(ISet<DeviceItem> items)
    {
        var batch = new BatchCoordinator();
        
        foreach (var item in items) 
        {
            // Items failing KeypadMeetsV1_14 are left out, so the batch can be empty even for a
            // non-empty set.
            if (DeviceVersionExtensions.KeypadMeetsV1_14(item))
            {
                batch.MergeFrom(CreateItemBatch(item));
            }
        }

        return batch;
    }

    private static BatchCoordinator CreateItemBatch(DeviceItem item)
    {
        var batch = new BatchCoordinator();

        var channel = DeviceProtocolHelpers.ToDeviceKey(item);
        batch.AddPending(item, GroupFactory.pbaduaoecd(channel, item.xyerdepojk));

        return batch;
    }

    private static BatchCoordinator CreateTypeOneBatch(ChildDevice bulb)
    {
        var batch = new BatchCoordinator();

        var channel = DeviceProtocolHelpers.ToDeviceKey(bulb);
        batch.AddPending(bulb, GroupFactory.pbaduaoecb(channel, bulb.whevtvpchi));

        return batch;
    }

    private static BatchCoordinator CreateMixedBatch(ChildDevice bulb)
    {
        var batch = new BatchCoordinator();

        var channel = DeviceProtocolHelpers.ToDeviceKey(bulb);
        batch.AddPending(bulb, GroupFactory.pbaduaoecc(channel, bulb.whevtvpchj));

        return batch;
    }

    private static BatchCoordinator CreateItemMixedBatch(DeviceItem item)
    {
        var batch = new BatchCoordinator();

        var channel = DeviceProtocolHelpers.ToDeviceKey(item);
        // The bulb path passes whevtvpchj here, but items always pass true to pbaduaoecc.
        batch.AddPending(item, GroupFactory.pbaduaoecc(channel, true));

        return batch;
    }

    private static BatchCoordinator CreateTypeOneAndTwoBatch(ChildDevice bulb)
    {
        var batch = new BatchCoordinator();

        var channel = DeviceProtocolHelpers.ToDeviceKey(bulb);
        batch.AddPending(bulb, GroupFactory.pbaduaoece(channel, bulb.whevtvpcgs));

        return batch;
    }
}
