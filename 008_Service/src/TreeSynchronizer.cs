/*
 * Reads versions, serial numbers and hardware addresses from devices and stores them on the device
 * objects. For groups, it also reconciles each child with what the group reports and replaces
 * children whose serial has changed. GrantRead runs the three public steps in order: the device's
 * own version and identity, then a secondary processor, then a group's children. Groups at version
 * 1.6.0 or later are read through a child table, which LoadAsync uploads a request for, verifies
 * and reads back; older groups are queried one child at a time. Per-child DeviceError failures are
 * collected and raised together by ThrowAggregate, while other SyncExceptions are rethrown at
 * once.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

public class TreeSynchronizer : IPermissionManager
{
    private IAppServices m_services;
    private IRecordCollection m_records;
    /// <summary>
    /// Built in the constructor from the services' connection endpoint; CreateChild writes a
    /// DeviceReplaced entry here when a child is swapped.
    /// </summary>
    private EventLog m_eventLog;

    public TreeSynchronizer(IAppServices services, IRecordCollection records)
    {
        m_services = services;
        m_records = records;
        m_eventLog = new ContextEventLogger(m_services.ConnectionEndpoint);
    }

    /// <summary>
    /// GrantAdmin only acts on devices with a secondary processor and RevokeAccess only on groups
    /// with children, so a plain device gets just the first step. A step that throws stops the ones
    /// after it.
    /// </summary>
    public async Task GrantRead(Device device)
    {
        await GrantWrite(device);
        await GrantAdmin(device);
        await RevokeAccess(device);
    }

    public async Task GrantWrite(Device device)
    {
        // Fixtures inside a group are refreshed through their parent
        if (device is ChildDevice && (device as ChildDevice).Kind == DeviceKind.Fixture)
        {
            return;
        }

        // When the device's identity reads an assigned id of 0, requests go over the connection
        // the registry finds for broadcast access, on a channel built from the device address with
        // id 0. Otherwise the device's own record and key are used.
        bool unassigned = m_records[device].ReadIdentity().AssignedId == 0ul;
        IDeviceConnection connection = unassigned ? (m_records as DeviceRegistry).Find(device, AccessModes.Broadcast) : m_records[device];
        DeviceChannel channel = unassigned ? new DeviceChannel(device.Address, 0ul) : DeviceProtocolHelpers.ToDeviceKey(device);

        ChannelRequest versionResult = await TaskRunner.RetryAsync(connection, () => connection.GetVersion(channel), 3, 0);

        // A failed version read throws, so the serial and child checks below never run for that
        // device.
        if (versionResult.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
        {
            throw new SyncException(new DeviceFault<Device>(device, ResourceStrings.Get(24631), versionResult.Status.ToString()));
        }

        device.FirmwareVersion = TextFormat.ToText(versionResult.Version.Firmware);
        // The build number is only filled when the device has none yet (see ApplyBuildNumber), so
        // an existing value is kept.
        ApplyBuildNumber(device, versionResult.Version.Build.ToString());

        // The returned flag is ignored; on failure TryResolveSerial leaves the serial as an empty
        // string.
        await TryResolveSerial(device, connection, channel);

        if (device is ChildDevice)
        {
            await ValidateChild(device as ChildDevice);
        }
    }

    public async Task GrantAdmin(Device device)
    {
        if (!device.HasSecondaryProcessor)
        {
            return;
        }

        // Each of the three requests (identify, configure, version) goes through
        // TaskRunner.RetryAsync. Its result is passed to SessionExtensions.ConnectAsync with the
        // device before the next request is sent.
        CommandResult identifyResult = await TaskRunner.RetryAsync(m_records[device], () => m_records[device].Identify(DeviceProtocolHelpers.ToDeviceKey(device), device.Address), 3, 0);
        await SessionExtensions.ConnectAsync(identifyResult, device);

        ConfigurationResult configureResult = await TaskRunner.RetryAsync(m_records[device], () => m_records[device].Configure((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device), (List<DeviceChannel>)null), 3, 0);
        await SessionExtensions.ConnectAsync(configureResult, device);

        ChannelRequest versionResult = await TaskRunner.RetryAsync(m_records[device], () => m_records[device].GetVersion((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device)), 3, 0);
        await SessionExtensions.ConnectAsync(versionResult, device);

        // Only the secondary fields are written; the primary firmware and build set by GrantWrite
        // stay as they are.
        string firmware = TextFormat.ToText(versionResult.Version.Firmware);
        (device as ExtendedDevice).SecondaryFirmwareVersion = firmware;
        ApplySecondaryBuildNumber(device as ExtendedDevice, versionResult.Version.Build.ToString());
    }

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

        // Null serials become empty strings before the refresh, so the serial checks and
        // comparisons further down always get a string.
        foreach (ChildDevice child in group.Children.Where(c => c.SerialNumber == null))
        {
            child.SerialNumber = "";
        }

        // RefreshChildren returns false only from the older per-child path, when a version or
        // child-list read fails; the table path either returns true or throws.
        if (!await RefreshChildren(group))
        {
            throw new SyncException(new DeviceFault<Device>(device, ResourceStrings.Get(24584), ""));
        }
    }

    private void ApplyBuildNumber(Device device, string build)
    {
        // Only an empty build number is filled. If the firmware matches resource text 24831, the
        // fixed text from resource 26616 is stored instead of the reported build. Because the
        // field is then non-empty, later calls keep that value.
        if (string.IsNullOrEmpty(device.BuildNumber))
        {
            if (TextFormat.Matches(device.FirmwareVersion, ResourceStrings.Get(24831)))
            {
                device.BuildNumber = ResourceStrings.Get(26616);
                return;
            }
            device.BuildNumber = build;
        }
    }

    private void ApplySecondaryBuildNumber(ExtendedDevice device, string build)
    {
        // Same rule as ApplyBuildNumber, applied to the secondary processor's fields.
        if (string.IsNullOrEmpty(device.SecondaryBuildNumber))
        {
            if (TextFormat.Matches(device.SecondaryFirmwareVersion, ResourceStrings.Get(24831)))
            {
                device.SecondaryBuildNumber = ResourceStrings.Get(26616);
                return;
            }
            device.SecondaryBuildNumber = build;
        }
    }

    private async Task<bool> TryResolveSerial(Device device, IDeviceConnection connection, DeviceChannel channel)
    {
        // Resource text 24593 is removed from the serial and the name first; the same text is also
        // stripped from node-info serials below and in ReconcileChildren.
        if (device.SerialNumber != null)
        {
            device.SerialNumber = device.SerialNumber.Replace(ResourceStrings.Get(24593), "");
        }
        if (device.Name != null)
        {
            device.Name = device.Name.Replace(ResourceStrings.Get(24593), "");
        }

        // A serial still present after stripping ends the method without any device request.
        if (!string.IsNullOrEmpty(device.SerialNumber))
        {
            return true;
        }

        // On success the node-info value becomes the serial. On failure the serial is set to an
        // empty string and false is returned.
        NodeInfo nodeInfo = await TaskRunner.RetryAsync(connection, () => connection.GetNodeInfo(channel), 3, 0);

        if (nodeInfo.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Success)
        {
            device.SerialNumber = nodeInfo.Value.Replace(ResourceStrings.Get(24593), "");
            return true;
        }

        device.SerialNumber = "";
        return false;
    }

    private async Task<bool> ValidateChild(ChildDevice child)
    {
        // The checks run in order and the first that applies wins: a known hardware address, a
        // virtual child, a fixture whose firmware matches resource text 24678, and only then a
        // request to the device.
        if (TextFormat.IsKnown(child.HardwareAddress))
        {
            return true;
        }

        if (child.IsVirtual)
        {
            child.HardwareAddress = ResourceStrings.Get(24687);
            return true;
        }

        if (child.Kind == DeviceKind.Fixture && TextFormat.Matches(child.FirmwareVersion, ResourceStrings.Get(24678)))
        {
            child.HardwareAddress = ResourceStrings.Get(28580);
            return true;
        }

        // A fixture is addressed through its parent's key with the child index and the LAMP
        // interface; any other kind uses its own light message header.
        MessageHeader header = child.Kind == DeviceKind.Fixture
            ? new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(child.Parent), (ushort)child.Index, (ushort)0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.LAMP)
            : DeviceProtocolHelpers.ToLightMessage(child);

        AddressResult addressResult = await TaskRunner.RetryAsync(m_records[(Device)child], () => m_records[(Device)child].GetAddress((ChannelValue)header, child.Kind), 3, 0);

        // A success without address bytes still returns true and leaves the hardware address
        // unchanged. A failure returns false, which every caller in this class ignores.
        if (ResultChecks.IsSuccess(addressResult))
        {
            if (addressResult.Payload.Address.Bytes != null)
            {
                LogManager.Default.Debug(ResourceStrings.Get(24702), new object[0]);
                // Only the first three returned bytes are used, with a fixed fourth part, and the
                // address is stored on the child as text.
                byte first = addressResult.Payload.Address.Bytes[0];
                byte second = addressResult.Payload.Address.Bytes[1];
                byte third = addressResult.Payload.Address.Bytes[2];
                DeviceAddress address = new DeviceAddress(first, second, third, new byte[] { 48 });
                child.HardwareAddress = TextFormat.ToText(address);
            }
            return true;
        }

        return false;
    }

    private async Task<bool> RefreshChildren(DeviceGroup group)
    {
        // Groups at 1.6.0 or later read the whole child table at once. Older groups are reconciled
        // child by child with force set, so every child is queried again.
        if (group.GetVersion() >= new Version(1, 6, 0))
        {
            return await CreateChildren(group, null);
        }

        return await ReconcileChildren(group, true);
    }

    private async Task<bool> ReconcileChildren(DeviceGroup group, bool force)
    {
        List<DeviceError<Device>> errors = new List<DeviceError<Device>>();

        // The loop runs over a copy of the list, so replacements made by CreateChild do not change
        // which children are visited.
        foreach (ChildDevice child in group.Children.ToList())
        {
            // current becomes the replacement when CreateChild swaps the child, so the version
            // read and ValidateChild below act on the new record. The firmware test still reads
            // the original child.
            ChildDevice current = child;

            if (!TextFormat.HasText(child.SerialNumber) || force)
            {
                // These reads are awaited once, without TaskRunner.RetryAsync.
                NodeInfo nodeInfo = m_records[(Device)current].GetNodeInfo((ChannelValue)DeviceProtocolHelpers.ToLightMessage(current));
                await nodeInfo;

                if (nodeInfo.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Success)
                {
                    try
                    {
                        current = await CreateChild(current, nodeInfo.Value.Replace(ResourceStrings.Get(24593), ""), null);
                    }
                    catch (SyncException ex)
                    {
                        // A SyncException whose first error is a DeviceError is collected and the
                        // loop continues; any other is rethrown.
                        if (ex.Errors.FirstOrDefault() is DeviceError<Device>)
                        {
                            errors.Add(ex.Errors.FirstOrDefault() as DeviceError<Device>);
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }
            }

            if (!TextFormat.IsKnown(child.FirmwareVersion) || force)
            {
                ChannelRequest versionResult = m_records[(Device)current].GetVersion((ChannelValue)DeviceProtocolHelpers.ToLightMessage(current));
                await versionResult;

                if (versionResult.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.Success)
                {
                    current.FirmwareVersion = TextFormat.ToText(versionResult.Version.Firmware);
                    current.BuildNumber = versionResult.Version.Build.ToString();
                }
                else
                {
                    // A failed version read returns false at once, and errors collected so far are
                    // not raised.
                    return false;
                }
            }

            await ValidateChild(current);
        }

        // Raises all collected per-child errors as one SyncException; nothing after this runs if
        // any were collected.
        ThrowAggregate(errors);

        // Children still lacking a model code get one from a single child-list read on the group,
        // looked up by each child's Index.
        if (group.Children.Where(c => c.ModelCode == 0ul).Any())
        {
            ChunkResult chunkResult = m_records[(Device)group].GetChildren(DeviceProtocolHelpers.ToDeviceKey(group));
            await chunkResult;

            if (chunkResult.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            {
                return false;
            }

            foreach (ChildDevice child in group.Children.Where(c => c.ModelCode == 0ul))
            {
                child.ModelCode = DeviceEncoder.Decode(chunkResult.Entries[child.Index].Descriptor.Model.Identity.Code);
            }
        }

        return true;
    }

    private async Task<bool> CreateChildren(DeviceGroup group, ChildDevice child = null)
    {
        ChildTable table = await LoadAsync(group);
        List<DeviceError<Device>> errors = new List<DeviceError<Device>>();

        foreach (ChildDevice existing in group.Children.ToList())
        {
            ChildDevice current = existing;
            // Children are matched to table entries by Index, not by position. A child with no
            // entry, or whose entry has invalid firmware, is left untouched.
            ChildDeviceInfo info = table.Children.FirstOrDefault(i => i != null && i.Index == current.Index);

            if (info == null || !TextFormat.IsValid(info.Version.Firmware))
            {
                continue;
            }

            try
            {
                // The table's serial bytes are read as ASCII. The table is passed so CreateChild
                // license-checks a swapped fixture before replacing it.
                current = await CreateChild(current, Encoding.ASCII.GetString(info.SerialBytes), table);
            }
            catch (SyncException ex)
            {
                if (ex.Errors.FirstOrDefault() is DeviceError<Device>)
                {
                    errors.Add(ex.Errors.FirstOrDefault() as DeviceError<Device>);
                }
                else
                {
                    throw ex;
                }
            }

            // The channel comes from the table only when the group meets the V1_9D check and the
            // index is inside the channel list; otherwise it is set to an empty string. Example:
            // with 4 channels, indexes 0 to 3 get a value and index 4 gets "".
            current.Channel = (!DeviceVersionExtensions.ZoneMeetsV1_9D(group) || current.Index >= table.Channels.Count())
                ? ""
                : table.Channels[current.Index].ToString();
            current.FirmwareVersion = TextFormat.FormatVersion(info.Version);
            current.HardwareAddress = TextFormat.FormatHardware(info.Hardware);
            current.BuildNumber = info.Version.Build.ToString();
            current.Descriptor = table.Descriptors[current.Index];

            // A model code already set is kept; only 0 is replaced by the decoded table code.
            if (current.ModelCode == 0ul)
            {
                current.ModelCode = DeviceEncoder.Decode(info.Model.Code);
            }
        }

        ThrowAggregate(errors);

        // The non-forced reconcile only queries children still missing a serial or known firmware,
        // and fills remaining model codes. Its result is ignored and this method reports true.
        await ReconcileChildren(group, false);

        return true;
    }

    public async Task<bool> HasPermission(DeviceGroup group)
    {
        // Groups below 1.6.0 get false without any device request. Newer groups return true when
        // every table entry passes the license check, and throw the aggregate otherwise.
        if (group.GetVersion() >= new Version(1, 6, 0))
        {
            return await CloneChildren(group, null);
        }

        return false;
    }

    private async Task<bool> CloneChildren(DeviceGroup group, ChildDevice child = null)
    {
        ChildTable table = await LoadAsync(group);
        List<DeviceError<Device>> errors = new List<DeviceError<Device>>();

        for (int index = 0; index < table.Children.Length; index++)
        {
            // A candidate ChildDevice is built for each table slot to run the license check; each
            // error carries its slot index so ThrowAggregate can list it.
            ChildDevice candidate = new ChildDevice();
            candidate.Kind = DeviceKind.Fixture;
            candidate.Site = group.Site;
            candidate.Parent = group;
            // The descriptor is read before the null check, so Descriptors is indexed for every
            // slot, including empty ones.
            candidate.Descriptor = table.Descriptors[index];

            ChildDeviceInfo info = table.Children[index];
            if (info == null)
            {
                continue;
            }
            candidate.FirmwareVersion = TextFormat.FormatVersion(info.Version);
            candidate.HardwareAddress = TextFormat.FormatHardware(info.Hardware);

            if (!DeviceStateExtensions.MatchesLicense(candidate, group.Site))
            {
                errors.Add(new DeviceError<Device>(candidate, ResourceStrings.Get(28523), index));
            }
        }

        ThrowAggregate(errors);

        return true;
    }

    public virtual async Task<ChildTable> LoadAsync(DeviceGroup group)
    {
        ChildTable table = new ChildTable();
        List<DependencyLink> links = new List<DependencyLink>();
        DeviceChannel key = DeviceProtocolHelpers.ToDeviceKey(group);

        // One dependency link targets the group's own key with a single request item. It is
        // uploaded and verified before the table is read, and a failure at either step, or a
        // failed read, throws for the group.
        DependencyLink link = new DependencyLink();
        HashSet<ChannelValue> targets = new HashSet<ChannelValue>();
        targets.Add((ChannelValue)new MessageHeader(key));
        link.Targets = targets;
        List<BatchItem> items = new List<BatchItem>();
        items.Add((BatchItem)MessageInterfaceKind.Create(new MessageHeader(), new TargetIdentity()).Request);
        link.Items = items;
        links.Add(link);

        BatchUploader uploader = new BatchUploader(m_records[(Device)group]);
        HashSet<DeviceChannel> channels = new HashSet<DeviceChannel>();
        channels.Add(key);

        // Failures come back as entries rather than exceptions; any returned entry counts as
        // failure.
        IEnumerable<DeviceResult<ChannelValue>> uploadFailures = await uploader.UploadAsync(key, links, channels, true, false, true, 0, null, true, false, false);
        if (uploadFailures.Any())
        {
            throw new SyncException(new DeviceFault<Device>(group, ResourceStrings.Get(28603), ""));
        }

        IEnumerable<DeviceResult<ChannelValue>> verifyFailures = await uploader.VerifyAsync(key, links, channels, true, null);
        if (verifyFailures.Any())
        {
            throw new SyncException(new DeviceFault<Device>(group, ResourceStrings.Get(28643), ""));
        }

        TableResult tableResult = await m_records[(Device)group].ReadTableAsync(new MessageHeader(key), (TableResult)null);
        // The result is inspected only after its Completion task has finished.
        await tableResult.Completion;

        if (tableResult.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
        {
            throw new SyncException(new DeviceFault<Device>(group, ResourceStrings.Get(28456), ""));
        }

        // A CHILD_TABLE_ENTRY row may be split over PartCount rows, and the rows that follow it
        // are fed to the table and then skipped. Example: at index 4 with PartCount 3, rows 4 to 6
        // are handled, part ends at 3, index becomes 6 and the loop moves on to 7. Rows with other
        // opcodes are ignored.
        for (int index = 0; index < tableResult.Table.Count; index++)
        {
            TableRow row = tableResult.Table.Rows[index];
            if (row.Message.Opcode == LampProtocol.OpcodeType.CHILD_TABLE_ENTRY)
            {
                ((IResponseHandler)table).HandleResponse((ResetSetting)row.Message.Payload);

                int part = 1;
                while (part < row.Message.Payload.PartCount)
                {
                    ((IResponseHandler)table).HandleResponse((ResetSetting)tableResult.Table.Rows[index + part].Message.Payload);
                    part++;
                }

                index += part - 1;
            }
        }

        return table;
    }

    private async Task<ChildDevice> CreateChild(ChildDevice child, string serial, ChildTable table = null)
    {
        // There are three outcomes: an empty serial leaves the child as is, a missing or equal
        // serial is simply set, and only a different serial replaces the child.
        if (!TextFormat.HasText(serial))
        {
            return child;
        }

        if (!TextFormat.HasText(child.SerialNumber) || !(child.SerialNumber != serial))
        {
            child.SerialNumber = serial;
            return child;
        }

        // With a table, the replacement's data is license-checked first, and a mismatch throws a
        // DeviceError with the child's index, which callers collect. The entry lookup relies on
        // the table holding this index, which CreateChildren checks before calling.
        if (table != null)
        {
            ChildDevice candidate = new ChildDevice();
            candidate.Site = child.Site;
            ChildDeviceInfo info = table.Children.FirstOrDefault(i => i != null && i.Index == child.Index);
            candidate.Kind = DeviceKind.Fixture;
            candidate.Descriptor = table.Descriptors[child.Index];
            candidate.FirmwareVersion = TextFormat.FormatVersion(info.Version);
            candidate.HardwareAddress = TextFormat.FormatHardware(info.Hardware);
            candidate.BuildNumber = info.Version.Build.ToString();

            if (!DeviceStateExtensions.MatchesLicense(candidate, child.Site))
            {
                throw new SyncException(new DeviceError<Device>(child, ResourceStrings.Get(28523), child.Index));
            }
        }

        // Children meeting the V1_9C check are unbound first; a failed unbind throws before the
        // old child's state is changed.
        if (DeviceVersionExtensions.HubMeetsV1_9C(child))
        {
            CommandResult unbindResult = await m_records[(Device)child].Unbind(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(child)), true);

            if (ResultChecks.IsFailure(unbindResult))
            {
                throw new SyncException(new DeviceFault<Device>(child, ResourceStrings.Get(28533), ""));
            }
        }

        // The fixture was swapped: retire the old record and create its replacement
        child.State = DeviceState.Removed;
        ChildDevice replacement = new ChildDevice(child.Site);
        replacement.State = DeviceState.Added;
        // CopyChild runs before the new serial is set, so its name check compares against the old
        // serial.
        CopyChild(child, replacement);
        replacement.SerialNumber = serial;

        // The log text joins the old and new serials between two resource texts and is filed
        // against the child's site.
        m_eventLog.Log(EventCatalog.EventTypes.DeviceReplaced,
            ResourceStrings.Get(28481) + child.SerialNumber + ResourceStrings.Get(28336) + replacement.SerialNumber,
            (DeviceBase)child.Site,
            child);

        // The replacement's Parent was copied from the old child, so that parent is the one
        // notified.
        replacement.Parent.NotifyChildrenChanged();

        return replacement;
    }

    private void CopyChild(ChildDevice source, ChildDevice target)
    {
        target.Address = source.Address;
        target.Zone = source.Zone;
        target.Site = source.Site;
        target.Kind = source.Kind;
        // The target's channels are cleared first, so only the source's channels remain on it.
        target.ClearChannels();
        target.AddChannels(source.Channels);
        target.Settings = source.Settings;
        target.Index = source.Index;
        target.Parent = source.Parent;

        // A name equal to the serial is not carried over; the replacement instead gets a default
        // name from its address.
        if (source.Name != source.SerialNumber)
        {
            target.Name = source.Name;
        }
        else
        {
            target.SetDefaultName(target.Address.ToString());
        }
    }

    public void ThrowAggregate(IEnumerable<DeviceError<Device>> errors)
    {
        // With no errors this returns quietly; otherwise it always throws.
        if (errors.Count() < 1)
        {
            return;
        }

        // The error is reported against the parent of the first failing child, or the child itself
        // when it has no parent.
        Device device = (errors.FirstOrDefault().Device as ChildDevice).Parent;
        if (device == null)
        {
            device = errors.FirstOrDefault().Device;
        }

        // Each error index is followed by resource text 24785. Trailing spaces and commas left by
        // the last separator are trimmed before the closing text. Example: indexes 2 and 5 yield
        // the name, prefix, "2", separator, "5", then the closing text.
        string message = device.Name + ResourceStrings.Get(30228);
        foreach (DeviceError<Device> error in errors)
        {
            message = message + error.Index + ResourceStrings.Get(24785);
        }

        message = message.TrimEnd(new char[] { ' ', ',' }) + ResourceStrings.Get(24622);

        // The aggregate uses index -1 because it covers several children.
        DeviceError<Device> aggregate = new DeviceError<Device>(device, ResourceStrings.Get(24620), -1);
        aggregate.SetMessage(message);
        throw new SyncException(aggregate);
    }
}
