using System.Text;
using Oblania.Controller.Response;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The requests 008's SatelliteProvisioner sends through a controller (a device's identity, versions and a
/// satellite's linears), under the names it calls them by: each the 010 opcode or setup command of its job; a
/// request whose message no 010 opcode or record carries is refused (NotSupportedException naming it).
/// </summary>
public partial class DeviceController
{
    /// <summary>The controller's own connection (the control device's address, refused: see fvsyrjowsn).</summary>
    public ControlDeviceInfo GetConnectionInfo()
    {
        return fvsyrjowsn();
    }

    /// <summary>The device's serial number (GetSerialNumber, a FixedByteBlock).</summary>
    public UniqueIdResponse GetUniqueId(DeviceAddress device)
    {
        return Request<UniqueIdResponse>(device, Opcode.kOpcodeType_GetSerialNumber, null);
    }

    /// <summary>
    /// A whole device's serial number; a channel's (a linear on a satellite) is refused: GetSerialNumber has no
    /// record to name the channel in.
    /// </summary>
    public UniqueIdResponse GetUniqueId(ChannelAddress target)
    {
        if (target.Channel != 0xffff)
            throw Refused("A linear's serial number on its satellite's channel");
        return GetUniqueId(target.Device);
    }

    /// <summary>A satellite's parameters (setup GetSatelliteParams).</summary>
    public SatelliteParamsResponse GetSatelliteInfo(ChannelAddress target, object context)
    {
        return GetSatelliteParams(target.Device);
    }

    public GenericHandler GetImxInfo(DeviceAddress device, ushort logicalAddress)
    {
        throw Refused("A device's CPU (IMX) info");
    }

    public ChipInfoResponse GetChipInfo(ChannelAddress target, Oblania.Data.Entities.LampType lampType)
    {
        throw Refused("A lamp's chip info (its firmware bytes)");
    }

    public SatelliteResponse SetProvisionedToken(ChannelAddress target, bool provisioned)
    {
        throw Refused("A linear's provisioned token (SetLinearProvisionedTokens)");
    }

    public LongAddressesResponse GetProviderLongAddresses(DeviceAddress satellite)
    {
        throw Refused("A satellite's linears' long addresses");
    }

    /// <summary>The messages a satellite's publishing run answered (GetPublishingPropResponses).</summary>
    public async System.Threading.Tasks.Task<PublishingPropResponses> GetPublishingPropResponses(ChannelAddress target, object context)
    {
        PublishingPropResponses response = Request<PublishingPropResponses>(target, Opcode.kOpcodeType_GetPublishingPropResponses, null);
        await response;
        return response;
    }
}

public partial class ControlDeviceInfo
{
    public ulong NetworkAddress
    {
        get { return tvtiittqqf; }
    }
}

/// <summary>The reply to GetSerialNumber: 010's FixedByteBlock, the serial's characters.</summary>
public class UniqueIdResponse : DeviceResponse
{
    public string UniqueId
    {
        get
        {
            FixedByteBlock record = ReplyPacket != null ? ReplyPacket.Payload as FixedByteBlock : null;
            return record != null && record.Bytes != null ? Encoding.ASCII.GetString(record.Bytes) : "";
        }
    }
}

/// <summary>The replies of refused requests (never filled: see the refused requests).</summary>
public class ChipInfoResponse : DeviceResponse
{
    public ChipInfoData Data;
}

public class ChipInfoData
{
    public ChipInfoRecord ChipInfo;
}

public class ChipInfoRecord
{
    public byte[] FirmwareBytes;

    public ChipIdentity Identity;
}

public class ChipIdentity
{
    public OblaniaEUI64 Eui64;
}

public class LongAddressesResponse : DeviceResponse
{
    public ChipInfoData[] ProviderLongAddressDataArray;
}
