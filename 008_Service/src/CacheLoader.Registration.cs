/*
 * Fetches, registers and configures devices for address records held by a shared module,
 * refreshing the record through module.RefreshAsync before each remote step. GetSubscribers gets a
 * response from RetryOutcomeAsync, builds a device list from it and stamps each non-pending device
 * with its owning record. LoadAllAsync runs that for every record in parallel. AddDeviceAsync
 * checks the license, fills a zero address, applies the resource, registers the device and marks
 * it Synced, in that order. ApplyAttributesAsync dispatches on device type to type-specific
 * attribute updates.
 */
using LampProtocol = EnumCodec;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal partial class CacheLoader : IPublisherService
{
    public async Task<IEnumerable<Device>> GetSubscribers(AddressRecord record, bool refresh, int limit, bool includeChildren)
    {
        var stamper = new ItemStamper();
        stamper.owner = record;
        await module.RefreshAsync(stamper.owner, true);

        CommandResponse response = await RetryOutcomeAsync(stamper.owner, refresh, limit);
        List<Device> devices = new List<Device>();

        // The list is built on Success status or when any items came back, so a response with
        // items still yields devices even without Success.
        if (response.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Success || response.Items.Count > 0)
        {
            devices = DeviceProtocolHelpers.BuildDeviceList(response, stamper.owner.License, includeChildren);
            // Pending devices are left unstamped; ToList takes the filtered set before ForEach
            // runs StampOwner on each one.
            devices.Where(IsNotPendingState).ToList().ForEach(stamper.StampOwner);
        }

        return devices;
    }

    private async Task<IEnumerable<Device>> ListResourcesAsync(AddressRecord record)
    {
        return await GetSubscribers(record, false, batchSize, true);
    }

    public async Task LoadAllAsync()
    {
        // All records load concurrently; if one load fails, the combined task faults, though the
        // other loads still run.
        await Task.WhenAll(module.Records.Select(ListResourcesAsync));
    }

    public async Task AddDeviceAsync(Device device, AddressRecord record)
    {
        if (!DeviceStateExtensions.MatchesLicense(device, contentGroup))
            throw new DeviceException(new DeviceError<Device>(device, "", -1));

        await module.RefreshAsync(record, true);

        // An address of 0 means none is set yet, so one is assigned from the record's license
        // before the resource is applied.
        if (device.Address == 0)
            AddressValidator.AssignAddress(record.License, device);

        await ApplyResourceAsync(record, device);

        // Child devices use a separate registration call from all other devices.
        if (device is ChildDevice)
            AddressValidator.RegisterChild(record.License, device as ChildDevice, record);
        else
            AddressValidator.Register(record.License, device, record);

        // Synced is set only after registration, so an exception in any earlier step leaves the
        // state unchanged.
        device.State = Device.DeviceState.Synced;
    }

    public async Task RegisterGroupAsync(DeviceGroup group, AddressRecord record)
    {
        DeviceChannel channel = DeviceProtocolHelpers.ToDeviceKey(group);
        if (channel == null)
            return;

        DeviceConnection connection = module[record];
        DeviceSession session = connection.OpenSession(channel);

        // If the session never becomes ready, the group is left unregistered and no error is
        // raised.
        if (!await SessionHelper.WaitReadyAsync(session))
            return;

        // The channel takes its number from the session's endpoint, narrowed to ushort.
        channel.ChannelNumber = (ushort)session.Descriptor.Endpoint.Number;

        var channels = new List<DeviceChannel>();
        ChannelValue header = new MessageHeader(channel, channel.Priority, channel.Options);
        // The header is sent with an empty channel list, and the returned result is then awaited
        // separately.
        SendResult result = await connection.SendAsync(header, channels);
        await result;
    }

    public async Task ApplyAttributesAsync(Device device, IEnumerable<ItemGroup> groups)
    {
        await module.RefreshAsync(device, true, false);

        switch (device.Type)
        {
            case Oblania.Controller.Controller.DeviceTypes.Child:
                ChildDevice child = device as ChildDevice;
                // Virtual child devices get no attributes.
                if (child.Kind == DeviceKind.Virtual)
                    break;
                await AddNodeAttributesAsync(child, groups);
                break;

            case Oblania.Controller.Controller.DeviceTypes.Chunk:
                ChunkDescriptor chunk = device as ChunkDescriptor;
                // Chunk and cache devices use only the first group, or null if groups is empty.
                await AttachGroupAttributeAsync(chunk, groups.FirstOrDefault());
                break;

            case Oblania.Controller.Controller.DeviceTypes.Cache:
                CacheContext cache = device as CacheContext;
                await UpdateRecordAsync(cache, groups.FirstOrDefault());
                break;

            case Oblania.Controller.Controller.DeviceTypes.Group:
                DeviceGroup deviceGroup = device as DeviceGroup;
                await AssignDeviceAttributesAsync(deviceGroup, groups);
                break;

            case Oblania.Controller.Controller.DeviceTypes.Item:
                DeviceItem item = device as DeviceItem;
                await CloseFolderAsync(item);
                break;
        }
    }
}
