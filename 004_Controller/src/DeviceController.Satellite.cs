using System.Linq;
using System.Text;
using Oblania.Controller.Response;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The requests 008's SatelliteProvisioner sends through a controller (a device's identity, versions and a
/// satellite's linears): each the 010 opcode or setup command of its job (the
/// provisioning's own in DeviceController.DeviceProvisioning.cs).
/// </summary>
public partial class DeviceController
{
    /// <summary>The controller's own connection (the control device's address: see GetControlDevice).</summary>
    public ControlDeviceInfo GetConnectionInfo()
    {
        return GetControlDevice();
    }

    /// <summary>The device's serial number (GetSerialNumber, a FixedByteBlock).</summary>
    public UniqueIdResponse GetUniqueId(DeviceAddress device)
    {
        return Request<UniqueIdResponse>(device, Opcode.kOpcodeType_GetSerialNumber, null);
    }

    /// <summary>
    /// A whole device's serial number; a channel's (a linear on a satellite) is asked of the satellite with the
    /// channel named (GetLinearSerialNumber, answered as GetSerialNumber is).
    /// </summary>
    public UniqueIdResponse GetUniqueId(ChannelAddress target)
    {
        if (target.Channel != 0xffff)
            return Request<UniqueIdResponse>(target.Device, Opcode.kOpcodeType_GetLinearSerialNumber, new PortNumber(target.Channel));
        return GetUniqueId(target.Device);
    }

    /// <summary>A satellite's parameters (setup GetSatelliteParams).</summary>
    public SatelliteParamsResponse GetSatelliteInfo(ChannelAddress target, object context)
    {
        return GetSatelliteParams(target.Device);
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

/// <summary>A chip's identity and firmware (GetChipInfoResponse: 010's ChipInfoMessage).</summary>
public class ChipInfoResponse : DeviceResponse
{
    public ChipInfoData Data
    {
        get
        {
            ChipInfoMessage record = ReplyPacket != null ? ReplyPacket.Payload as ChipInfoMessage : null;
            return record != null ? ChipInfoData.From(record.Eui64, new[] { record.Chip.Major, record.Chip.Minor, record.Chip.Build }) : null;
        }
    }
}

public class ChipInfoData
{
    public ChipInfoRecord ChipInfo;

    public static ChipInfoData From(OblaniaEUI64 eui64, byte[] firmware)
    {
        return new ChipInfoData { ChipInfo = new ChipInfoRecord { FirmwareBytes = firmware, Identity = new ChipIdentity { Eui64 = eui64 } } };
    }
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

/// <summary>The EUI-64s of a satellite's linears by channel (GetProviderLongAddressesResponse: 010's LinearAddressList).</summary>
public class LongAddressesResponse : DeviceResponse
{
    public ChipInfoData[] ProviderLongAddressDataArray
    {
        get
        {
            LinearAddressList record = ReplyPacket != null ? ReplyPacket.Payload as LinearAddressList : null;
            if (record == null)
                return new ChipInfoData[0];
            return record.Addresses.Take(System.Math.Min((int)record.Count, record.Addresses.Length)).Select(eui => ChipInfoData.From(eui, null)).ToArray();
        }
    }
}
