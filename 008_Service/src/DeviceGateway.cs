using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.UI.Reporting;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The hub's N4 data model as SatelliteCloudPublisher and NetworkProvisioner read and fill it: the hub's session
/// (CommandResult) holds the hub's networks (DeviceGateway: a PAN, the ids of the objects published to it, its telnet
/// settings). Each request on the model is a 010 message to the hub over the session's own link (Link):
/// a PAN stored (StoreHubPan) and read back (GetHubPan), its telnet settings (StorePanTelnet), its objects
/// (StorePanObjects, GetPanObjects), the model saved on the hub (SetGenericDiagnosticInfo's SaveObjectDatabase).
/// </summary>
public class DeviceGroupCollection
{
    protected readonly List<DeviceGateway> pans = new List<DeviceGateway>();

    /// <summary>The hub's networks (PANs) in its data model, as last read or created; the publisher takes the first.</summary>
    public IEnumerable<DeviceGateway> Gateways
    {
        get { lock (pans) return pans.ToArray(); }
    }
}

public partial class CommandResult : DeviceGroupCollection
{
    private DeviceController controller;

    /// <summary>
    /// The hub's own plain link the session's requests go over (set when the session opens: the address the hub
    /// answered discovery from); it is opened at the first request and again after the session is closed.
    /// </summary>
    public ControllerSettings Link { get; set; }

    /// <summary>The session's link closed (with the hub's controllers).</summary>
    public void Close()
    {
        DeviceController open = controller;
        controller = null;
        if (open != null)
        {
            open.Close();
        }
    }

    private async Task<DeviceController> OpenAsync()
    {
        if (controller == null || !controller.IsConnected)
        {
            Close();
            PanController link = Link != null ? new PanController(Link) : new PanController(PanController.ControllerType.Simulated, false, null);
            link.Name = "Session for " + (Hub != null ? Hub.SerialNumber : "");
            await link.ConnectAsync();
            controller = link;
        }
        return controller;
    }

    /// <summary>The session read again from the hub (its refresh).</summary>
    public Task Refresh()
    {
        return RefreshAsync();
    }

    /// <summary>A new PAN of the network in the model (a new id), stored on the hub.</summary>
    public async Task<DeviceGateway> CreatePanAsync(string name, byte channel, ushort panId, byte[] extendedPanId, Guid networkId, CancellationToken token)
    {
        DeviceGateway pan = new DeviceGateway(this)
        {
            Id = Guid.NewGuid(),
            Name = name,
            Channel = channel,
            PanId = panId,
            ExtendedPanId = extendedPanId,
            NetworkId = networkId
        };
        await pan.StorePanAsync(token);
        lock (pans) pans.Add(pan);
        return pan;
    }

    /// <summary>The model saved on the hub (SetGenericDiagnosticInfo: SaveObjectDatabase).</summary>
    public async Task SaveObjectDatabaseAsync(CancellationToken token = default(CancellationToken))
    {
        DeviceController link = await OpenAsync();
        await Verify("SaveObjectDatabase", link.CreateCmdRequest(new ChannelAddress(new DeviceAddress(0, 0UL)),
            (byte)EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_SaveObjectDatabase, new byte[0]));
    }

    /// <summary>A request to the hub over the session's link, its reply awaited and checked (named by the request).</summary>
    internal async Task<T> RequestAsync<T>(string name, Opcode opcode, IRecordSerializer record) where T : DeviceResponse, new()
    {
        DeviceController link = await OpenAsync();
        T response = link.RequestHub<T>(opcode, record);
        await Verify(name, response);
        return response;
    }

    /// <summary>The request's reply awaited: a failure is the hub's (ProvisioningException naming the request).</summary>
    internal static async Task Verify(string request, GenericHandler response)
    {
        await response;
        if (!response.WasSuccessful())
        {
            throw new ProvisioningException(new MessageFailure(request, response.Status.ToString()));
        }
    }

    internal static FixedBlock16 Block(Guid id)
    {
        return new FixedBlock16(id.ToByteArray());
    }

    internal static SegmentBlock Text(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text ?? "").Take((int)SegmentBlock.MaxSegmentLength).ToArray();
        return new SegmentBlock((byte)bytes.Length, bytes);
    }
}

/// <summary>A network (PAN) of the hub's data model (its objects: DeviceGateway.Objects.cs).</summary>
public partial class DeviceGateway
{
    private readonly CommandResult session;

    private readonly List<Guid> objectIds = new List<Guid>();

    public DeviceGateway(CommandResult session)
    {
        this.session = session;
    }

    /// <summary>The PAN's own id in the model (the hub entity keeps it as its PanId).</summary>
    public Guid Id { get; set; }

    /// <summary>The id of the network the PAN serves.</summary>
    public Guid NetworkId { get; set; }

    public string Name { get; set; }

    public byte Channel { get; set; }

    public ushort PanId { get; set; }

    public byte[] ExtendedPanId { get; set; }

    /// <summary>The ids of the objects the PAN holds, as last published or read from the hub (checked after a publish).</summary>
    public IEnumerable<Guid> PublishedObjectIds
    {
        get { lock (objectIds) return objectIds.ToArray(); }
    }

    public bool TelnetEnabled { get; set; }

    public string TelnetUsername { get; set; }

    public string TelnetPassword { get; set; }

    public int TelnetPort { get; set; }

    /// <summary>Whether the hub may write the model to its flash while the PAN is synced.</summary>
    public bool FlashWriteAllowed { get; set; } = true;

    /// <summary>The PAN stored on the hub (StoreHubPan).</summary>
    public Task StorePanAsync(CancellationToken token = default(CancellationToken))
    {
        HubPanRecord record = new HubPanRecord
        {
            Id = CommandResult.Block(Id),
            NetworkId = CommandResult.Block(NetworkId),
            PanId = PanId,
            Channel = Channel,
            ExtendedPanId = new FixedBlock8(ExtendedPanId ?? new byte[8]),
            Name = CommandResult.Text(Name)
        };
        return session.RequestAsync<SatelliteResponse>("StoreHubPan", Opcode.kOpcodeType_StoreHubPan, record);
    }

    /// <summary>The PAN as the hub reports it.</summary>
    internal static DeviceGateway FromRecord(CommandResult session, HubPanRecord record)
    {
        return new DeviceGateway(session)
        {
            Id = new Guid(record.Id.Bytes),
            NetworkId = new Guid(record.NetworkId.Bytes),
            PanId = record.PanId,
            Channel = record.Channel,
            ExtendedPanId = record.ExtendedPanId.Bytes,
            Name = Encoding.UTF8.GetString(record.Name.Segments, 0, Math.Min(record.Name.Count, record.Name.Segments.Length))
        };
    }

    /// <summary>The PAN's telnet settings written to the hub (StorePanTelnet).</summary>
    public Task Configure()
    {
        TelnetSettingsRecord record = new TelnetSettingsRecord
        {
            Pan = CommandResult.Block(Id),
            Enabled = (byte)(TelnetEnabled ? 1 : 0),
            Port = (ushort)TelnetPort,
            Username = CommandResult.Text(TelnetUsername),
            Password = CommandResult.Text(TelnetPassword)
        };
        return session.RequestAsync<SatelliteResponse>("StorePanTelnet", Opcode.kOpcodeType_StorePanTelnet, record);
    }

    /// <summary>
    /// The objects the PAN holds, replaced by these (StorePanObjects, ObjectIdsRecord.ItemCapacity ids a message; an
    /// empty list clears them).
    /// </summary>
    public async Task PublishObjectsAsync(IEnumerable<Guid> ids)
    {
        Guid[] all = ids.ToArray();
        int batch = (int)ObjectIdsRecord.ItemCapacity;
        for (int start = 0; start == 0 || start < all.Length; start += batch)
        {
            Guid[] part = all.Skip(start).Take(batch).ToArray();
            ObjectIdsRecord record = new ObjectIdsRecord { Pan = CommandResult.Block(Id), Count = (byte)part.Length };
            for (int i = 0; i < part.Length; i++)
            {
                record.Ids[i] = CommandResult.Block(part[i]);
            }
            await session.RequestAsync<SatelliteResponse>("StorePanObjects", Opcode.kOpcodeType_StorePanObjects, record);
        }
        lock (objectIds)
        {
            objectIds.Clear();
            objectIds.AddRange(all);
        }
    }

    /// <summary>The objects the PAN holds read from the hub (GetPanObjects); their count is the PAN's.</summary>
    public async Task QueryCloudCXCountAsync()
    {
        PanObjectsResponse response = await session.RequestAsync<PanObjectsResponse>("GetPanObjects", Opcode.kOpcodeType_GetPanObjects, null);
        lock (objectIds)
        {
            objectIds.Clear();
            objectIds.AddRange(response.Ids);
        }
    }

    /// <summary>The PAN synced with the hub: stored, then its objects read back.</summary>
    public async Task SyncAsync(CancellationToken token)
    {
        await StorePanAsync(token);
        await QueryCloudCXCountAsync();
    }
}

/// <summary>The reply to GetHubPan: the PAN the hub holds (none when its id is zero).</summary>
public class HubPanResponse : DeviceResponse
{
    public HubPanRecord Pan
    {
        get
        {
            HubPanRecord record = ReplyPacket != null ? ReplyPacket.Payload as HubPanRecord : null;
            return record != null && record.Id.Bytes.Any(b => b != 0) ? record : null;
        }
    }
}

/// <summary>The reply to GetPanObjects: the ids of the objects the PAN holds.</summary>
public class PanObjectsResponse : DeviceResponse
{
    public IEnumerable<Guid> Ids
    {
        get
        {
            ObjectIdsRecord record = ReplyPacket != null ? ReplyPacket.Payload as ObjectIdsRecord : null;
            return record == null ? new Guid[0] : record.Ids.Take(Math.Min((int)record.Count, (int)ObjectIdsRecord.ItemCapacity)).Select(b => new Guid(b.Bytes)).ToArray();
        }
    }
}
