using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The objects of a PAN of the hub's data model, as the hubs' data publish (SatelliteCloudPublisher) builds them:
/// the PAN's hub entry, its groups and master groups (ControllerRecord), address sets, lamps, the keypads' proxies
/// with their groups of buttons and the buttons' groups, and the keypad targets. They are made and changed here
/// (HasPendingChanges marks the changes not yet written), then written to the hub, each as a StorePanObject message
/// (PanObjectRecord), and the PAN given their ids (StorePanObjects).
/// </summary>
public partial class DeviceGateway
{
    private readonly List<IPanObject> objects = new List<IPanObject>();

    /// <summary>The model's objects were changed here and are not yet written to the hub.</summary>
    public bool HasPendingChanges { get; set; }

    /// <summary>The hub's name, as the PAN's hub entry keeps it.</summary>
    public string DeviceName { get; set; }

    /// <summary>The title of the location the hub serves.</summary>
    public string LocationTitle { get; set; }

    /// <summary>1 when a device of the location needs a firmware update, else 0.</summary>
    public int RequiresFirmwareUpdate { get; set; }

    private IEnumerable<T> Objects<T>()
    {
        lock (objects) return objects.OfType<T>().ToArray();
    }

    private T Add<T>(T item) where T : IPanObject
    {
        lock (objects) objects.Add(item);
        HasPendingChanges = true;
        return item;
    }

    /// <summary>The groups and master groups of the model.</summary>
    public IEnumerable<ControllerRecord> GroupRecords { get { return Objects<ControllerRecord>(); } }

    /// <summary>The group records the keypads' buttons act on (the same groups).</summary>
    public IEnumerable<ControllerRecord> ControllerRecords { get { return GroupRecords; } }

    /// <summary>The keypads' proxies of the model.</summary>
    public IEnumerable<DeviceProxy> Controllers { get { return Objects<DeviceProxy>(); } }

    /// <summary>The keypads' proxies, each a product model at the keypad's address holding the keypad's device.</summary>
    public IEnumerable<DeviceProxy> ProductModels { get { return Controllers; } }

    /// <summary>The keypad targets of the model (scene targets among them).</summary>
    public IEnumerable<KeypadTarget> Targets { get { return Objects<KeypadTarget>(); } }

    /// <summary>The group at the logical address: the one the model holds, else a new one (under its parent group, if any).</summary>
    public Task<ControllerRecord> GetGroupAsync(string name, int logicalAddress, ControllerRecord parent, CancellationToken token)
    {
        ControllerRecord group = GroupRecords.FirstOrDefault(g => g.LogicalAddress == logicalAddress)
            ?? Add(new ControllerRecord { LogicalAddress = logicalAddress, Parent = parent });
        group.Name = name;
        HasPendingChanges = true;
        return Task.FromResult(group);
    }

    /// <summary>A set of group addresses (a digital photosensor's groups and master groups).</summary>
    public Task<AddressSetRecord> CreateAddressSetAsync(IEnumerable<ushort> addresses, CancellationToken token)
    {
        return Task.FromResult(Add(new AddressSetRecord { Addresses = addresses.ToArray() }));
    }

    /// <summary>A lamp: its name, serial number, the logical address of the device it hangs off, its channel and emitter count.</summary>
    public Task<LampRecord> AddLampAsync(string name, string serialNumber, int parentAddress, int channel, int emitterCount, CancellationToken token)
    {
        return Task.FromResult(Add(new LampRecord { Name = name, SerialNumber = serialNumber, ParentAddress = parentAddress, Channel = channel, EmitterCount = emitterCount }));
    }

    /// <summary>The keypad's proxy at its logical address (under its group path): the one the model holds, else a new one with its group of buttons.</summary>
    public Task<DeviceProxy> TryAddProxyAsync(string path, string serialNumber, int logicalAddress)
    {
        DeviceProxy proxy = Controllers.FirstOrDefault(p => p.LogicalAddress == logicalAddress);
        if (proxy == null)
        {
            proxy = Add(new DeviceProxy(this, (ushort)logicalAddress));
            proxy.Group = Add(new ProxyGroup(this, proxy));
        }
        proxy.Name = path;
        proxy.SerialNumber = serialNumber;
        HasPendingChanges = true;
        return Task.FromResult(proxy);
    }

    /// <summary>The keypad's proxy made ready to be built again: the groups of its buttons dropped from the model.</summary>
    public Task ClearProxyButtonsAsync(DeviceProxy proxy, CancellationToken token)
    {
        lock (objects)
        {
            objects.RemoveAll(o => o is ButtonResult && ((ButtonResult)o).Keypad == proxy.Group);
        }
        HasPendingChanges = true;
        return Task.FromResult(proxy);
    }

    /// <summary>A keypad target: a scene or show the master group (none: the hub's own) recalls at the local address.</summary>
    public Task<KeypadTarget> AddKeypadTargetAsync(string name, ControllerRecord master, ushort localAddress, CancellationToken token)
    {
        return Task.FromResult(Add(new KeypadTarget { Name = name, Master = master, LocalAddress = localAddress }));
    }

    public Task<KeypadTarget> TryAddGroupAsync(string name, ControllerRecord master, ushort localAddress)
    {
        return AddKeypadTargetAsync(name, master, localAddress, CancellationToken.None);
    }

    /// <summary>A scene target of the master group: the show group it runs (first bytes) on the buttons that press it (second bytes).</summary>
    public Task<KeypadTarget> TryAddSceneTargetAsync(string name, ControllerRecord master, byte[] firstBytes, byte[] secondBytes)
    {
        return Task.FromResult<KeypadTarget>(Add(new SceneTarget { Name = name, Master = master, FirstBytes = firstBytes, SecondBytes = secondBytes }));
    }

    internal T AddButtonGroup<T>(T group) where T : ButtonResult
    {
        return Add(group);
    }

    /// <summary>The PAN's hub entry written to the hub: the hub's name, the location's title and the firmware update flag.</summary>
    public Task SendAsync(CancellationToken token)
    {
        PanObjectRecord record = Record(TPanObjectKind.Hub, Id, Guid.Empty, DeviceName);
        record.Text = CommandResult.Text(LocationTitle);
        record.Options = (byte)RequiresFirmwareUpdate;
        return StoreAsync(record);
    }

    /// <summary>Every object of the model written to the hub (StorePanObject).</summary>
    public async Task WriteObjectsAsync()
    {
        foreach (IPanObject item in Objects<IPanObject>())
        {
            await WriteAsync(item);
        }
    }

    /// <summary>The PAN's objects read back from the hub.</summary>
    public Task ReadBackAsync()
    {
        return QueryCloudCXCountAsync();
    }

    /// <summary>The PAN given the ids of the model's objects (StorePanObjects): the objects it holds from now on.</summary>
    public Task PublishObjectIdsAsync()
    {
        return PublishObjectsAsync(Objects<IPanObject>().Select(o => o.Id));
    }

    internal Task WriteAsync(IPanObject item)
    {
        return StoreAsync(item.ToRecord());
    }

    private Task StoreAsync(PanObjectRecord record)
    {
        record.Pan = CommandResult.Block(Id);
        return session.RequestAsync<SatelliteResponse>("StorePanObject", Opcode.kOpcodeType_StorePanObject, record);
    }

    internal static PanObjectRecord Record(TPanObjectKind kind, Guid id, Guid source, string name)
    {
        return new PanObjectRecord { Kind = (byte)kind, Id = CommandResult.Block(id), Source = CommandResult.Block(source), Name = CommandResult.Text(name) };
    }

    internal static Guid IdOf(IPanObject item)
    {
        return item != null ? item.Id : Guid.Empty;
    }

    internal static CountedWords Words(IEnumerable<ushort> words)
    {
        ushort[] all = (words ?? new ushort[0]).Take((int)CountedWords.MaxWords).ToArray();
        return new CountedWords((byte)all.Length, all);
    }
}

public partial class CommandResult
{
    /// <summary>The hub's name in the publish's log.</summary>
    public string HubSerialNumber { get { return Hub != null ? Hub.SerialNumber : ""; } }

    /// <summary>The session read back from the hub (its PAN).</summary>
    public Task ReadBackAsync()
    {
        return RefreshAsync();
    }
}

/// <summary>An object of a PAN of the hub's data model: its id and the record the hub keeps of it.</summary>
public interface IPanObject
{
    Guid Id { get; }

    PanObjectRecord ToRecord();
}

/// <summary>
/// A group or master group of the hub's data model (a keypad's buttons act on it: a controller): its logical
/// address, the group it stands for, its subgroups and the satellite's photosensor channel it follows (the analog
/// master group and input port). Record: Address, Source, Owner (its parent group), Options 1 (follows a
/// photosensor), Extra (the analog master group), Number (the port), Words (the subgroups).
/// </summary>
public class ControllerRecord : IPanObject
{
    public Guid Id { get; } = Guid.NewGuid();

    public Guid UniqueGUID { get { return Id; } }

    public int LogicalAddress { get; set; }

    public string Name { get; set; }

    public ControllerRecord Parent { get; set; }

    public Guid SourceId { get; set; }

    public ushort[] SubGroups { get; set; }

    public bool AutoSatelliteChannel { get; set; }

    public int AutoSatelliteChannel_MG_LogicalAddress { get; set; }

    public int AutoSatelliteChannel_Port { get; set; }

    public PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(TPanObjectKind.Group, Id, SourceId, Name);
        record.Owner = CommandResult.Block(DeviceGateway.IdOf(Parent));
        record.Address = (ushort)LogicalAddress;
        record.Options = (byte)(AutoSatelliteChannel ? 1 : 0);
        record.Extra = (ushort)AutoSatelliteChannel_MG_LogicalAddress;
        record.Number = (ushort)AutoSatelliteChannel_Port;
        record.Words = DeviceGateway.Words(SubGroups);
        return record;
    }

    /// <summary>The group's logical address (the keypad targets' internal names carry it).</summary>
    public override string ToString()
    {
        return LogicalAddress.ToString();
    }
}

/// <summary>A set of group addresses of the hub's data model. Record: Words (the addresses).</summary>
public class AddressSetRecord : IPanObject
{
    public Guid Id { get; } = Guid.NewGuid();

    public ushort[] Addresses { get; set; }

    public PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(TPanObjectKind.AddressSet, Id, Guid.Empty, "");
        record.Words = DeviceGateway.Words(Addresses);
        return record;
    }
}

/// <summary>
/// A lamp of the hub's data model. Record: Name, Text (serial number), Label (fixture name), Source (the lamp),
/// Address (the device it hangs off), Number (its channel), Extra (its emitter count), Words (the groups it is addressed by).
/// </summary>
public class LampRecord : IPanObject
{
    public Guid Id { get; } = Guid.NewGuid();

    public string Name { get; set; }

    public string SerialNumber { get; set; }

    public int ParentAddress { get; set; }

    public int Channel { get; set; }

    public int EmitterCount { get; set; }

    public Guid SourceId { get; set; }

    public string FixtureName { get; set; }

    public ushort[] AddressableGroups { get; set; }

    public PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(TPanObjectKind.Lamp, Id, SourceId, Name);
        record.Text = CommandResult.Text(SerialNumber);
        record.Label = CommandResult.Text(FixtureName);
        record.Address = (ushort)ParentAddress;
        record.Number = (ushort)Channel;
        record.Extra = (ushort)EmitterCount;
        record.Words = DeviceGateway.Words(AddressableGroups);
        return record;
    }
}

/// <summary>
/// A keypad's proxy in the hub's data model (a controller, described by the keypad's logical address): its group
/// path, serial number, the keypad it stands for, its link state (LedOffset) and, for a linked keypad, its primary's
/// proxy. It is its address's product model and that model's one device. Record: Name (the path), Text (serial
/// number), Address, Source, Number (the link state), Owner (the primary's proxy).
/// </summary>
public class DeviceProxy : ControllerInfo, IPanObject
{
    private readonly DeviceGateway gateway;

    public DeviceProxy(DeviceGateway gateway, ushort logicalAddress) : base(new ControllerReport { LogicalId = logicalAddress })
    {
        this.gateway = gateway;
    }

    public Guid Id { get; } = Guid.NewGuid();

    public Guid UniqueGUID { get { return Id; } }

    public Guid ConfigItemId { get; set; }

    public string Name { get; set; }

    public string SerialNumber { get; set; }

    /// <summary>The address the product model is found at (the keypad's AddressString).</summary>
    public string Address { get { return LogicalAddress.ToString(); } }

    public IEnumerable<DeviceProxy> Devices { get { return new[] { this }; } }

    public LinkStateCodes.LinkStateValue LedOffset { get; set; }

    public DeviceProxy LinkedPrimaryKeypad { get; set; }

    /// <summary>The keypad's group of buttons.</summary>
    public ProxyGroup Group { get; set; }

    /// <summary>The proxy written to the hub now.</summary>
    public Task WriteAsync(CancellationToken token)
    {
        return gateway.WriteAsync(this);
    }

    public PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(TPanObjectKind.KeypadProxy, Id, ConfigItemId, Name);
        record.Text = CommandResult.Text(SerialNumber);
        record.Address = LogicalAddress;
        record.Number = (ushort)LedOffset;
        record.Owner = CommandResult.Block(DeviceGateway.IdOf(LinkedPrimaryKeypad));
        return record;
    }
}

/// <summary>
/// A keypad proxy's group of buttons: the master group it controls, whether the hub monitors it, and the groups of
/// its buttons made under it. Record: Owner (the proxy), Link (the master group), Options 1 (monitored).
/// </summary>
public class ProxyGroup : IPanObject
{
    private readonly DeviceGateway gateway;
    private readonly DeviceProxy proxy;

    public ProxyGroup(DeviceGateway gateway, DeviceProxy proxy)
    {
        this.gateway = gateway;
        this.proxy = proxy;
    }

    public Guid Id { get; } = Guid.NewGuid();

    public Guid UniqueGUID { get { return Id; } }

    public ControllerRecord Master { get; set; }

    public bool Monitored { get; set; }

    /// <summary>The group written to the hub now.</summary>
    public Task UpsertAsync()
    {
        return gateway.WriteAsync(this);
    }

    /// <summary>A button's group recalling the target.</summary>
    public Task<ButtonResult> CreateTargetGroupAsync(string name, ushort buttonNumber, ushort buttonId, KeypadTarget target)
    {
        return Create(new ButtonResult(this, ButtonResult.Modes.Target, buttonNumber, buttonId) { Name = name, Target = target });
    }

    /// <summary>A button's group switching on at its brightness (an on or a preset fade button).</summary>
    public Task<ButtonResult> CreateTimeTriggerGroupAsync(int buttonNumber, int buttonId, int brightness)
    {
        return Create(new ButtonResult(this, ButtonResult.Modes.On, buttonNumber, buttonId) { Brightness = brightness });
    }

    /// <summary>A button's group switching off.</summary>
    public Task<ButtonResult> CreateOffGroupAsync(int buttonNumber, int buttonId, int brightness)
    {
        return Create(new ButtonResult(this, ButtonResult.Modes.Off, buttonNumber, buttonId) { Brightness = brightness });
    }

    /// <summary>A button's dimming group, with its raising and its lowering subgroup.</summary>
    public async Task<ButtonResult> CreateDimmGroupAsync(int buttonNumber, int buttonId)
    {
        ButtonResult group = await Create(new ButtonResult(this, ButtonResult.Modes.Dimming, buttonNumber, buttonId));
        group.Subgroups.Add(gateway.AddButtonGroup(new ButtonResult(group, ButtonResult.Modes.Raise, buttonNumber, buttonId)));
        group.Subgroups.Add(gateway.AddButtonGroup(new ButtonResult(group, ButtonResult.Modes.Lower, buttonNumber, buttonId)));
        return group;
    }

    private Task<ButtonResult> Create(ButtonResult group)
    {
        return Task.FromResult(gateway.AddButtonGroup(group));
    }

    public PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(TPanObjectKind.KeypadGroup, Id, Guid.Empty, proxy.Name);
        record.Owner = CommandResult.Block(proxy.Id);
        record.Link = CommandResult.Block(DeviceGateway.IdOf(Master));
        record.Options = (byte)(Monitored ? 1 : 0);
        return record;
    }
}

/// <summary>The groups a button's group holds (a dimming group's raising and lowering subgroups).</summary>
public interface IItemContainer
{
    IEnumerable<ButtonResult> DimmGroups { get; }
}

/// <summary>
/// A button's group in a keypad proxy's group (or a dimming group's subgroup): what it does (Mode), the button's
/// number and id, its brightness, the target it recalls, the master group it relates to and the button it stands
/// for. Record: Mode, Owner (the keypad's group, or the dimming group), Link (the target), Relation (the master
/// group), Source (the button), Number (button number), Extra (button id), Value (brightness).
/// </summary>
public class ButtonResult : IItemContainer, IPanObject
{
    public enum Modes : byte { Target = 1, On = 2, Off = 3, Dimming = 4, Raise = 5, Lower = 6 }

    private readonly object owner;

    internal ButtonResult(object owner, Modes mode, int buttonNumber, int buttonId)
    {
        this.owner = owner;
        Mode = mode;
        ButtonNumber = buttonNumber;
        ButtonId = buttonId;
    }

    public Guid Id { get; } = Guid.NewGuid();

    public Guid UniqueGUID { get { return Id; } }

    public Modes Mode { get; private set; }

    public string Name { get; set; }

    public int ButtonNumber { get; private set; }

    public int ButtonId { get; private set; }

    public int Brightness { get; set; }

    public KeypadTarget Target { get; set; }

    public Guid RelationshipParameter { get; set; }

    public Guid ConfigItemId { get; set; }

    /// <summary>The keypad proxy's group the button's group is under (the dimming group's, for a subgroup).</summary>
    public ProxyGroup Keypad { get { return owner as ProxyGroup ?? ((ButtonResult)owner).Keypad; } }

    internal List<ButtonResult> Subgroups { get; } = new List<ButtonResult>();

    public IEnumerable<ButtonResult> DimmGroups { get { return Subgroups; } }

    public PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(Mode == Modes.Raise || Mode == Modes.Lower ? TPanObjectKind.DimmingGroup : TPanObjectKind.ButtonGroup, Id, ConfigItemId, Name);
        record.Mode = (byte)Mode;
        record.Owner = CommandResult.Block(DeviceGateway.IdOf((IPanObject)owner));
        record.Link = CommandResult.Block(DeviceGateway.IdOf(Target));
        record.Relation = CommandResult.Block(RelationshipParameter);
        record.Number = (ushort)ButtonNumber;
        record.Extra = (ushort)ButtonId;
        record.Value = (uint)Brightness;
        return record;
    }
}

/// <summary>
/// A keypad target of the hub's data model: a scene or show its master group recalls at the local address (the
/// hub's own scenes have no master group), named for telnet. A show names its show and show group, a scene step is
/// flagged, a dimming group names the show and group it starts from. Record: Link (the master group), Address (the
/// local address), Source, Options (1 show, 2 scene step, 4 dimming group, 8 custom), Number (show group), Extra
/// (the dimming start group), Label (show name), Text (the dimming start show).
/// </summary>
public class KeypadTarget : IPanObject
{
    public Guid Id { get; } = Guid.NewGuid();

    public Guid UniqueGUID { get { return Id; } }

    public Guid SourceId { get; set; }

    public Guid ConfigItemId { get { return SourceId; } set { SourceId = value; } }

    public string Name { get; set; }

    public ControllerRecord Master { get; set; }

    public int LocalAddress { get; set; }

    public bool IsShow { get; set; }

    public bool IsSceneStep { get; set; }

    public string ShowName { get; set; }

    public int ShowGroup { get; set; }

    public bool IsDimmGrp { get; set; }

    public bool HasCustom { get; set; }

    public string StartDimmShowName { get; set; }

    public int StartDimmGrp { get; set; }

    public byte[] FirstBytes { get; set; } = new byte[0];

    public byte[] SecondBytes { get; set; } = new byte[0];

    public virtual PanObjectRecord ToRecord()
    {
        PanObjectRecord record = DeviceGateway.Record(TPanObjectKind.Target, Id, SourceId, Name);
        record.Link = CommandResult.Block(DeviceGateway.IdOf(Master));
        record.Address = (ushort)LocalAddress;
        record.Options = (byte)((IsShow ? 1 : 0) | (IsSceneStep ? 2 : 0) | (IsDimmGrp ? 4 : 0) | (HasCustom ? 8 : 0));
        record.Number = (ushort)ShowGroup;
        record.Extra = (ushort)StartDimmGrp;
        record.Label = CommandResult.Text(ShowName);
        record.Text = CommandResult.Text(StartDimmShowName);
        return record;
    }
}

/// <summary>
/// A scene target: the show group a time trigger runs (first bytes) on the buttons bound to it (second bytes),
/// under its master group. Record: as a target's, Words (the first bytes, then the second) and Value (how many are first).
/// </summary>
public class SceneTarget : KeypadTarget
{
    public override PanObjectRecord ToRecord()
    {
        PanObjectRecord record = base.ToRecord();
        record.Kind = (byte)TPanObjectKind.SceneTarget;
        record.Words = DeviceGateway.Words(FirstBytes.Concat(SecondBytes).Select(b => (ushort)b));
        record.Value = (uint)FirstBytes.Length;
        return record;
    }
}

/// <summary>The bytes a scene target is matched by: a show group number, and the numbers of the buttons bound to it.</summary>
public static class TriggerBytes
{
    public static byte[] FromGroupNumber(int groupNumber)
    {
        return new[] { (byte)groupNumber };
    }

    public static byte[] FromButtonNumbers(IEnumerable<int> buttonNumbers)
    {
        return buttonNumbers.Distinct().OrderBy(n => n).Select(n => (byte)n).ToArray();
    }
}
