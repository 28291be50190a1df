using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Response;
using Oblania.Generated;

/// <summary>
/// A satellite's linear info as its controller reports it in START_PROP_RESPONSE fragments (each fragment one
/// of these, with the count of fragments the info takes): each linear on it, and per channel its device family
/// and bootloader version. No 010 record carries it: the propagator's Start answer (PublishingPropagatorCommand-
/// Response) holds a status, a progress and an error only, and GetPublishingPropResponses' reply is 010's
/// LongDataBlock, a counted data block whose layout nothing gives, so the reply's messages are refused
/// (PublishingPropResponses.Messages) and this is never filled from a device.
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
    /// The messages the block holds (START_PROP_RESPONSE fragments): 010 gives no layout for them, so they are
    /// refused.
    /// </summary>
    public PublishingPropMessages Messages
    {
        get { throw new System.NotSupportedException("START_PROP_RESPONSE: no 010 opcode or record carries a satellite's linear info (GetPublishingPropResponsesResp is a LongDataBlock of no given layout)."); }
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
