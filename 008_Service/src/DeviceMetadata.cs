using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// A satellite's linear info as its controller reports it in START_PROP_RESPONSE fragments (each fragment one
/// of these, with the count of fragments the info takes): each linear on it, and per channel its device family
/// and bootloader version.
/// </summary>
public class DeviceMetadata
{
    private readonly List<LinearMetadata> linears = new List<LinearMetadata>();

    public int TotalFragments;

    public LinearMetadata[] Linears
    {
        get { return linears.ToArray(); }
    }

    public List<EnumCodec.DeviceFamilyType> DeviceFamilyTypes { get; } = new List<EnumCodec.DeviceFamilyType>();

    public List<FirmwareVersion> BootloaderVersions { get; } = new List<FirmwareVersion>();

    /// <summary>
    /// One fragment (010's LinearInfoFragment): its channel's linear (its device info's EUI-64, serial number,
    /// radio version and build configuration, and its bulb chip version), the channel's family and bootloader.
    /// </summary>
    public static DeviceMetadata From(LinearInfoFragment fragment)
    {
        DeviceInfo4 info = fragment.Info.Payload;
        DeviceHardwareVersion chip = info.BulbInfo.ChipVersion;
        var metadata = new DeviceMetadata { TotalFragments = fragment.FragmentCount };
        metadata.linears.Add(new LinearMetadata
        {
            EmitterId = fragment.Channel,
            VersionData = new VersionRecord
            {
                Version = new FirmwareVersion(info.RadioVersion.Major, info.RadioVersion.Minor, info.RadioVersion.Patch, info.RadioVersion.Build),
                VersionCustom = info.BuildConfig
            },
            ChipVersion = new oblania_version_t { major = chip.Major, minor = chip.Minor, patch = chip.Build },
            UniqueIdBytes = info.SerialNumber,
            Eui64 = info.Eui64
        });
        metadata.DeviceFamilyTypes.Add(fragment.Info.DeviceFamilyType);
        metadata.BootloaderVersions.Add(fragment.Bootloader);
        return metadata;
    }

    /// <summary>One fragment's linears and channels, after those of the fragments before it.</summary>
    public void HandleResponse(DeviceMetadata fragment)
    {
        linears.AddRange(fragment.linears);
        DeviceFamilyTypes.AddRange(fragment.DeviceFamilyTypes);
        BootloaderVersions.AddRange(fragment.BootloaderVersions);
    }
}

/// <summary>One linear of a satellite: its channel, versions, chip version, unique id and EUI-64.</summary>
public class LinearMetadata
{
    public ushort EmitterId;
    public VersionRecord VersionData;
    public oblania_version_t ChipVersion;
    public byte[] UniqueIdBytes;
    public OblaniaEUI64 Eui64;
}

/// <summary>
/// The reply to GetPublishingPropResponses (010's GetPublishingPropResponsesResp: a LongDataBlock).
/// </summary>
public class PublishingPropResponses : DeviceResponse
{
    public LongDataBlock Data
    {
        get { return ReplyPacket != null ? ReplyPacket.Payload as LongDataBlock : null; }
    }

    /// <summary>
    /// The messages the block holds, back to back within its count of bytes (START_PROP_RESPONSE fragments among
    /// them).
    /// </summary>
    public PublishingPropMessages Messages
    {
        get
        {
            var messages = new PublishingPropMessages();
            LongDataBlock block = Data;
            int end = block != null ? System.Math.Min((int)block.Count, block.Data.Length) : 0;
            for (int offset = 0; offset < end; )
            {
                var packet = new OpcodePacket();
                offset = packet.ReadMessage(block.Data, offset);
                LinearInfoFragment fragment = packet.StartPropResponsePayload;
                messages.Items.Add(new PublishingPropMessage { Opcode = packet.Opcode, StartPropResponse = fragment != null ? DeviceMetadata.From(fragment) : null });
            }
            return messages;
        }
    }
}

public class PublishingPropMessages
{
    public List<PublishingPropMessage> Items = new List<PublishingPropMessage>();

    public int Count
    {
        get { return Items.Count; }
    }
}

public class PublishingPropMessage
{
    public PublishingPropMessage Message
    {
        get { return this; }
    }

    public EnumCodec.OpcodeType Opcode;

    public DeviceMetadata StartPropResponse;
}
