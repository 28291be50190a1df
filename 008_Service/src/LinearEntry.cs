using Oblania.Generated;

/// <summary>
/// What a satellite reports of the lamp on one of its channels: the channel, the lamp's EUI-64,
/// its node (Ember) and chip firmware versions and its serial number (ASCII bytes).
/// </summary>
public class LinearEntry
{
    public ushort Channel { get; set; }
    public OblaniaEUI64 LongAddress { get; set; }
    public FirmwareRecord EmberVersion { get; set; }
    public oblania_version_t ChipFirmwareVersion { get; set; }
    public byte[] SerialNumber { get; set; }
}

/// <summary>
/// A reply from a satellite's port: the envelope it came in, whose header names the sending device.
/// </summary>
public class GroupItem
{
    public class PacketHeader
    {
        public OblaniaEUI64 SourceAddress { get; set; }
    }

    public class Packet
    {
        public PacketHeader Header { get; set; }
    }

    public Packet Envelope { get; set; }
}
