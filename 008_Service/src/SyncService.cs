/*
 * Synchronizes a device's stored details with what the device reports. It reads firmware version,
 * build, serial and address, then the configuration version when the device has one, then the
 * details of each child when the device is a group. GrantRead runs the three public steps in
 * order, and every device query goes through a session looked up in records. For groups, firmware
 * 1.6.0 or later uses a bulk child query, and older firmware queries each child in turn. A child
 * whose reported serial differs from the stored one is marked Replaced, and a new Active child
 * carrying its settings is returned. Per-child errors are collected and raised together through
 * ThrowIfErrors.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

public class SyncService : IPermissionManager
{
    private IAppServices services;
    private IRecordCollection records;
    /// <summary>
    /// Created in the constructor from the services' ConnectionEndpoint, and used only to record
    /// device replacements.
    /// </summary>
    private EventLog eventLog;

    public SyncService(IAppServices services, IRecordCollection records)
    {
        this.services = services;
        this.records = records;
        eventLog = new ContextEventLogger(this.services.ConnectionEndpoint);
    }

    /// <summary>
    /// The steps run in sequence, and an exception from one stops the ones after it. A group
    /// therefore gets its child check only after its own version and configuration reads succeed.
    /// </summary>
    public async Task GrantRead(Device device)
    {
        await GrantWrite(device);
        await GrantAdmin(device);
        await RevokeAccess(device);
    }

    public async Task GrantWrite(Device device)
    {
        // Hub children are skipped entirely, so their version, serial and address are not read
        // here.
        if (device is ChildDevice && (device as ChildDevice).Kind == DeviceKind.Hub)
        {
            return;
        }
        // A device whose route has parent serial 0 counts as root. Such a device is queried
        // through the registry's Direct session on a channel built from its type and 0, instead of
        // through its own records session and device key.
        bool isRoot = records[device].GetRoute().ParentSerial == 0ul;
        DeviceSession session = isRoot ? (records as DeviceRegistry).Find(device, AccessModes.Direct) : records[device];
        DeviceChannel channel = isRoot ? new DeviceChannel(device.DeviceType, 0ul) : DeviceProtocolHelpers.ToDeviceKey(device);
        ChannelRequest response = await TaskRunner.RunWithRetry<ChannelRequest>(session, () => session.RequestVersion(channel), 3, 0);
        if (response.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
        {
            throw new SyncException(new ItemFailure<Device>(device, ResourceStrings.Get(24631), response.Status.ToString()));
        }
        // FirmwareVersion must be set before ApplyFallbackBuild, because that method compares it
        // against a fixed pattern.
        device.FirmwareVersion = TextUtils.Format(response.VersionInfo.Version);
        ApplyFallbackBuild(device, response.VersionInfo.Build.ToString());
        await ResolveSerialAsync(device, session, channel);
        if (device is ChildDevice)
        {
            await ResolveAddressAsync(device as ChildDevice);
        }
    }

    /// <summary>
    /// Runs only for devices with configuration. Three retried requests (begin configure, read
    /// configuration, request version) are each passed to ConnectAsync before the next request is
    /// issued.
    /// </summary>
    public async Task GrantAdmin(Device device)
    {
        if (!device.HasConfiguration)
        {
            return;
        }
        MessageResult opened = await TaskRunner.RunWithRetry<MessageResult>(records[device], () => records[device].BeginConfigure(DeviceProtocolHelpers.ToDeviceKey(device), device.DeviceType), 3, 0);
        await SessionExtensions.ConnectAsync(opened, device);
        ConfigResult config = await TaskRunner.RunWithRetry<ConfigResult>(records[device], () => records[device].ReadConfiguration((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device), (List<DeviceChannel>)null), 3, 0);
        await SessionExtensions.ConnectAsync(config, device);
        ChannelRequest version = await TaskRunner.RunWithRetry<ChannelRequest>(records[device], () => records[device].RequestVersion((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device)), 3, 0);
        await SessionExtensions.ConnectAsync(version, device);
        // ConfigVersion is assigned before ApplyFallbackConfigBuild, which reads it to choose the
        // build value.
        string configVersion = TextUtils.Format(version.VersionInfo.Version);
        (device as ExtendedDevice).ConfigVersion = configVersion;
        ApplyFallbackConfigBuild(device as ExtendedDevice, version.VersionInfo.Build.ToString());
    }

    /// <summary>
    /// Acts only on groups that have at least one child. A false result from the child check is
    /// turned into a SyncException for the group.
    /// </summary>
    public async Task RevokeAccess(Device device)
    {
        if (!(device is DeviceGroup))
        {
            return;
        }
        DeviceGroup group = device as DeviceGroup;
        if (!group.Children.Any())
        {
            return;
        }
        // Null serials become empty strings first, so later serial checks and Replace calls in the
        // child routines operate on strings.
        foreach (ChildDevice child in group.Children.Where(c => ((Device)c).Serial == null))
        {
            ((Device)child).Serial = "";
        }
        if (!await CheckChildrenAsync(group))
        {
            throw new SyncException(new ItemFailure<Device>(device, ResourceStrings.Get(24584), ""));
        }
    }

    /// <summary>
    /// Fills FirmwareBuild only when it is empty, so an existing build is never overwritten. A
    /// version matching a fixed pattern gets a fixed build string, and any other version gets the
    /// reported build.
    /// </summary>
    private void ApplyFallbackBuild(Device device, string build)
    {
        if (string.IsNullOrEmpty(device.FirmwareBuild))
        {
            if (TextUtils.Matches(device.FirmwareVersion, ResourceStrings.Get(24831)))
            {
                device.FirmwareBuild = ResourceStrings.Get(26616);
                return;
            }
            device.FirmwareBuild = build;
        }
    }

    private void ApplyFallbackConfigBuild(ExtendedDevice device, string build)
    {
        if (string.IsNullOrEmpty(device.ConfigBuild))
        {
            if (TextUtils.Matches(device.ConfigVersion, ResourceStrings.Get(24831)))
            {
                device.ConfigBuild = ResourceStrings.Get(26616);
                return;
            }
            device.ConfigBuild = build;
        }
    }

    /// <summary>
    /// Strips a fixed substring from both serial and name. The node-info request is made only when
    /// the stripped serial is empty. If that request fails, the serial is set to "" and the method
    /// returns false, a result GrantWrite does not check.
    /// </summary>
    private async Task<bool> ResolveSerialAsync(Device device, DeviceSession session, DeviceChannel channel)
    {
        if (device.Serial != null)
        {
            device.Serial = device.Serial.Replace(ResourceStrings.Get(24593), "");
        }
        if (device.Name != null)
        {
            device.Name = device.Name.Replace(ResourceStrings.Get(24593), "");
        }
        if (!string.IsNullOrEmpty(device.Serial))
        {
            return true;
        }
        NodeInfo info = await TaskRunner.RunWithRetry<NodeInfo>(session, () => session.RequestNodeInfo(channel), 3, 0);
        if (info.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Success)
        {
            device.Serial = info.Serial.Replace(ResourceStrings.Get(24593), "");
            return true;
        }
        device.Serial = "";
        return false;
    }

    /// <summary>
    /// The checks run in this order: an already valid address is kept, virtual children get a fixed
    /// address, and hubs whose firmware matches a fixed pattern get another fixed address. Only the
    /// remaining children trigger a device request.
    /// </summary>
    private async Task<bool> ResolveAddressAsync(ChildDevice child)
    {
        if (TextUtils.IsValid(child.Address))
        {
            return true;
        }
        if (((Device)child).IsVirtual)
        {
            child.Address = ResourceStrings.Get(24687);
            return true;
        }
        if (child.Kind == DeviceKind.Hub && TextUtils.Matches(((Device)child).FirmwareVersion, ResourceStrings.Get(24678)))
        {
            child.Address = ResourceStrings.Get(28580);
            return true;
        }
        // A hub child is addressed through its parent's key, with its own index in the header.
        // Other children use their light message.
        MessageHeader header = child.Kind == DeviceKind.Hub
            ? new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(child.Parent), (ushort)child.Index, (ushort)0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.Child)
            : DeviceProtocolHelpers.ToLightMessage(child);
        AddressResult result = await TaskRunner.RunWithRetry<AddressResult>(records[(Device)child], () => records[(Device)child].RequestAddress((ChannelValue)header, child.Kind), 3, 0);
        if (ResultChecks.Succeeded(result))
        {
            // On success with null target bytes, the method still returns true but leaves the
            // address unchanged. Otherwise the first three bytes form the address.
            if (result.Response.Target.Bytes != null)
            {
                LogManager.Instance.Write(ResourceStrings.Get(24702), new object[0]);
                byte first = result.Response.Target.Bytes[0];
                byte second = result.Response.Target.Bytes[1];
                byte third = result.Response.Target.Bytes[2];
                DeviceAddress address = new DeviceAddress((ushort)first, (ushort)second, (ushort)third, new byte[] { 48 });
                child.Address = TextUtils.Format(address);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The group's firmware version chooses the path. For example, 1.6.0 goes to LoadChildrenAsync,
    /// while 1.5.9 runs a forced refresh that queries every child.
    /// </summary>
    private async Task<bool> CheckChildrenAsync(DeviceGroup group)
    {
        if (group.GetFirmwareVersion() >= new Version(1, 6, 0))
        {
            return await LoadChildrenAsync(group, null);
        }
        return await RefreshChildrenAsync(group, true);
    }

    /// <summary>
    /// With force false, only children missing a serial or a valid firmware version are queried.
    /// Every child still gets ResolveAddressAsync.
    /// </summary>
    private async Task<bool> RefreshChildrenAsync(DeviceGroup group, bool force)
    {
        List<ItemError<Device>> errors = new List<ItemError<Device>>();
        // The loop works on a snapshot of the children, so swapping a child for its replacement
        // does not disturb the enumeration. The conditions read the original child, while the
        // requests go to the possibly replaced one.
        foreach (ChildDevice original in group.Children.ToList())
        {
            ChildDevice child = original;
            if (!TextUtils.HasValue(((Device)original).Serial) || force)
            {
                NodeInfo info = records[(Device)child].RequestNodeInfo((ChannelValue)DeviceProtocolHelpers.ToLightMessage(child));
                await info;
                if (info.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Success)
                {
                    try
                    {
                        child = await ReplaceIfChangedAsync(child, info.Serial.Replace(ResourceStrings.Get(24593), ""), null);
                    }
                    catch (SyncException e)
                    {
                        // Only an ItemError is collected so the loop can continue. Any other first
                        // error rethrows and aborts the whole refresh.
                        if (e.Errors.FirstOrDefault() is ItemError<Device>)
                        {
                            errors.Add(e.Errors.FirstOrDefault() as ItemError<Device>);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
            if (!TextUtils.IsValid(((Device)original).FirmwareVersion) || force)
            {
                ChannelRequest version = records[(Device)child].RequestVersion((ChannelValue)DeviceProtocolHelpers.ToLightMessage(child));
                await version;
                // A failed version read returns false at once, before ThrowIfErrors runs on the
                // errors gathered so far.
                if (version.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                {
                    return false;
                }
                ((Device)child).FirmwareVersion = TextUtils.Format(version.VersionInfo.Version);
                ((Device)child).FirmwareBuild = version.VersionInfo.Build.ToString();
            }
            await ResolveAddressAsync(child);
        }
        ThrowIfErrors(errors);
        // Capabilities are fetched in one group-wide request, and only if some child still has
        // zero. Each such child takes the node entry at its own Index.
        if (group.Children.Where(c => ((Device)c).Capabilities == 0ul).Any())
        {
            ChunkResult chunk = records[(Device)group].RequestChildCapabilities(DeviceProtocolHelpers.ToDeviceKey(group));
            await chunk;
            if (chunk.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            {
                return false;
            }
            foreach (ChildDevice child in group.Children.Where(c => ((Device)c).Capabilities == 0ul))
            {
                ((Device)child).Capabilities = DeviceEncoder.Encode(chunk.Nodes[child.Index].Record.Features.Mask.Raw);
            }
        }
        return true;
    }

    /// <summary>
    /// Uses the bulk result from FetchChildrenAsync and matches each child to an entry by index.
    /// Children with no entry, or with an invalid version, are skipped. The forced-off refresh
    /// afterwards fills whatever is still missing, and this method returns true once no error was
    /// thrown.
    /// </summary>
    private async Task<bool> LoadChildrenAsync(DeviceGroup group, ChildDevice child = null)
    {
        GroupChildren children = await FetchChildrenAsync(group);
        List<ItemError<Device>> errors = new List<ItemError<Device>>();
        foreach (ChildDevice original in group.Children.ToList())
        {
            ChildDevice current = original;
            ChildDeviceInfo info = children.Children.FirstOrDefault(i => (long)(ulong)i.Index == original.Index);
            if (info == null || !TextUtils.IsValidVersion(info.Version.Version))
            {
                continue;
            }
            try
            {
                current = await ReplaceIfChangedAsync(current, Encoding.ASCII.GetString(info.SerialBytes), children);
            }
            catch (SyncException e)
            {
                if (e.Errors.FirstOrDefault() is ItemError<Device>)
                {
                    errors.Add(e.Errors.FirstOrDefault() as ItemError<Device>);
                }
                else
                {
                    throw;
                }
            }
            // The zone is set only when the group meets the V1_9D check and the child's index is
            // inside the zone list. Otherwise it is cleared to "".
            if (!DeviceVersionExtensions.ZoneMeetsV1_9D(group) || current.Index >= children.Zones.Count())
            {
                ((Device)current).Zone = "";
            }
            else
            {
                ((Device)current).Zone = children.Zones[current.Index].ToString();
            }
            ((Device)current).FirmwareVersion = TextUtils.FormatVersion(info.Version);
            current.Address = TextUtils.FormatAddress(info.Address);
            ((Device)current).FirmwareBuild = info.Version.Build.ToString();
            ((Device)current).Slot = children.Slots[current.Index];
            // Existing non-zero capabilities are kept. Only zero values are filled from the bulk
            // record.
            if (((Device)current).Capabilities == 0ul)
            {
                ((Device)current).Capabilities = DeviceEncoder.Encode(info.Capabilities.Raw);
            }
        }
        ThrowIfErrors(errors);
        await RefreshChildrenAsync(group, false);
        return true;
    }

    /// <summary>
    /// Returns an already completed true for every group.
    /// </summary>
    public Task<bool> HasPermission(DeviceGroup group)
    {
        return Task.FromResult(true);
    }

    /// <summary>
    /// Builds one dependency link from the group's key header to a single batch item, then
    /// validates it and uploads it. Each stage throws a group SyncException on any error, before
    /// the group query is made.
    /// </summary>
    public virtual async Task<GroupChildren> FetchChildrenAsync(DeviceGroup group)
    {
        GroupChildren children = new GroupChildren();
        List<DependencyLink> links = new List<DependencyLink>();
        DeviceChannel key = DeviceProtocolHelpers.ToDeviceKey(group);
        links.Add(new DependencyLink
        {
            Sources = new HashSet<ChannelValue> { (ChannelValue)new MessageHeader(key) },
            Items = new List<BatchItem> { (BatchItem)MessageInterfaceKind.Create(new MessageHeader(), new TargetIdentity()).Item }
        });
        BatchUploader uploader = new BatchUploader(records[(Device)group]);
        HashSet<DeviceChannel> targets = new HashSet<DeviceChannel> { key };

        IEnumerable<DeviceResult<ChannelValue>> validationErrors = await uploader.ValidateAsync(key, links, targets, true, false, true, 0, (IProgress<int>)null, true, false, false);
        if (validationErrors.Any())
        {
            throw new SyncException(new ItemFailure<Device>(group, ResourceStrings.Get(28603), ""));
        }
        IEnumerable<DeviceResult<ChannelValue>> uploadErrors = await uploader.UploadAsync(key, links, targets, true, (IProgress<int>)null);
        if (uploadErrors.Any())
        {
            throw new SyncException(new ItemFailure<Device>(group, ResourceStrings.Get(28643), ""));
        }

        GroupQueryResult result = await records[(Device)group].QueryGroupAsync(new MessageHeader(key), (GroupQueryResult)null);
        await result.Completion;
        if (result.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
        {
            throw new SyncException(new ItemFailure<Device>(group, ResourceStrings.Get(28456), ""));
        }
        // A ChildInfo payload can span several consecutive entries. For example, an entry at i=2
        // with PartCount 3 feeds entries 2, 3 and 4 to the handler. Part ends at 3, so i becomes
        // 4, and the loop's increment resumes at 5.
        for (int i = 0; i < result.Batch.Count; i++)
        {
            BatchEntry entry = result.Batch.Entries[i];
            if (entry.Message.Opcode == LampProtocol.OpcodeType.ChildInfo)
            {
                ((IResponseHandler)children).HandleResponse((ResetSetting)entry.Message.Payload);
                int part = 1;
                while (part < entry.Message.Payload.PartCount)
                {
                    ((IResponseHandler)children).HandleResponse((ResetSetting)result.Batch.Entries[i + part].Message.Payload);
                    part++;
                }
                i += part - 1;
            }
        }
        return children;
    }

    /// <summary>
    /// An empty reported serial leaves the child unchanged. An empty or equal stored serial just
    /// takes the reported one. Only a real mismatch replaces the child.
    /// </summary>
    private async Task<ChildDevice> ReplaceIfChangedAsync(ChildDevice child, string serial, GroupChildren children = null)
    {
        if (!TextUtils.HasValue(serial))
        {
            return child;
        }
        if (!TextUtils.HasValue(((Device)child).Serial) || ((Device)child).Serial == serial)
        {
            ((Device)child).Serial = serial;
            return child;
        }
        // With bulk data available, a temporary candidate is built from the reported entry and
        // used only for the license check. A failure raises an ItemError carrying the child's
        // index, which the callers collect.
        if (children != null)
        {
            ChildDevice candidate = new ChildDevice();
            ((Device)candidate).Installation = ((Device)child).Installation;
            ChildDeviceInfo info = children.Children.FirstOrDefault(i => (long)(ulong)i.Index == child.Index);
            ((Device)candidate).Slot = children.Slots[child.Index];
            ((Device)candidate).FirmwareVersion = TextUtils.FormatVersion(info.Version);
            candidate.Address = TextUtils.FormatAddress(info.Address);
            ((Device)candidate).FirmwareBuild = info.Version.Build.ToString();
            if (!DeviceStateExtensions.MatchesLicense(candidate, ((Device)child).Installation))
            {
                throw new SyncException(new ItemError<Device>(child, ResourceStrings.Get(28523), child.Index));
            }
        }
        // For hubs meeting the V1_9C check, the child is reset on the device before the
        // replacement is made. A failed reset aborts the replacement.
        if (DeviceVersionExtensions.HubMeetsV1_9C(child))
        {
            MessageResult reset = (MessageResult)records[(Device)child].ResetChild(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(child)), true);
            await reset;
            if (ResultChecks.Failed(reset))
            {
                throw new SyncException(new ItemFailure<Device>(child, ResourceStrings.Get(28533), ""));
            }
        }
        ((Device)child).State = DeviceState.Replaced;
        ChildDevice replacement = new ChildDevice(((Device)child).Installation);
        ((Device)replacement).State = DeviceState.Active;
        CopySettings(child, replacement);
        ((Device)replacement).Serial = serial;
        // The log entry pairs the old child's serial with the new one, and is attributed to the
        // installation and the old child.
        eventLog.Record(EventCatalog.EventTypes.DeviceReplaced,
            string.Concat(ResourceStrings.Get(28481), ((Device)child).Serial, ResourceStrings.Get(28336), ((Device)replacement).Serial),
            (DeviceBase)((Device)child).Installation, child);
        // The parent is marked dirty, and the replacement is returned for the caller to continue
        // with.
        replacement.Parent.MarkDirty();
        return replacement;
    }

    /// <summary>
    /// Carries over identity and placement: type, location, installation, kind, channel, mode,
    /// index and parent.
    /// </summary>
    private void CopySettings(ChildDevice source, ChildDevice target)
    {
        ((Device)target).DeviceType = ((Device)source).DeviceType;
        ((Device)target).Location = ((Device)source).Location;
        ((Device)target).Installation = ((Device)source).Installation;
        target.Kind = source.Kind;
        // Kind is assigned before UpdateKind runs.
        target.UpdateKind();
        target.SetChannel(source.Channel);
        target.Mode = source.Mode;
        target.Index = source.Index;
        target.Parent = source.Parent;
        // A name equal to the old serial is not carried over. The target then gets a default name
        // from its device type.
        if (((Device)source).Name != ((Device)source).Serial)
        {
            ((Device)target).Name = ((Device)source).Name;
            return;
        }
        ((Device)target).SetDefaultName(((Device)target).DeviceType.ToString());
    }

    /// <summary>
    /// Returns for an empty list. Otherwise the summary error is attached to the first error's
    /// parent, or to its item when the parent is null.
    /// </summary>
    public void ThrowIfErrors(IEnumerable<ItemError<Device>> errors)
    {
        if (errors.Count() < 1)
        {
            return;
        }
        Device device = (errors.FirstOrDefault().Item as ChildDevice).Parent;
        if (device == null)
        {
            device = errors.FirstOrDefault().Item;
        }
        string message = ResourceStrings.Get(24823);
        foreach (ItemError<Device> error in errors)
        {
            // Each message is followed by a separator string. Trailing spaces and commas are
            // trimmed before the closing string is appended. For errors "A" and "B", the result is
            // the base text, then A, separator, B, then the closing text.
            message = string.Concat(message, error.Message, ResourceStrings.Get(24785));
        }
        char[] separators = new char[] { ' ', ',' };
        message = message.TrimEnd(separators) + ResourceStrings.Get(24622);
        // Index -1 marks the summary as belonging to no single child.
        ItemError<Device> summary = new ItemError<Device>(device, ResourceStrings.Get(24620), -1);
        summary.SetDetails(message);
        throw new SyncException(summary);
    }
}
