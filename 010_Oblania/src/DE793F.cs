/*
 * Defines two messages, one carrying a source address, a link quality and a packet, and one
 * carrying a 16-bit link id, a destination address and a packet, plus a class holding one integer
 * constant. Each message writes its fields in a fixed order. Each write step takes the running
 * offset and returns the offset just past its bytes, and Deserialize reads the fields back in that
 * same order. ToBytes sizes its array with SerialLength, so the field order and widths in
 * Serialize, Deserialize and SerialLength must always agree.
 */
# region


#endregion

public class ProtocolLimits4
{
    /// <summary>
    /// Because this is a const, its value is compiled into any code that reads it, so changing it
    /// needs that code rebuilt.
    /// </summary>
    public const int Limit = 60;

    public ProtocolLimits4()
    {
    }
}

public class LinkPacketReceived : ITrailerCodec
{
    // source
    private InterfaceAddress source;

    // rxConnectionQuality
    private LinkQuality rxConnectionQuality;

    // packet
    private TransportPacket packet;

    // source
    public InterfaceAddress Source
    {
        get { return source; }
        set { source = value; }
    }

    // rxConnectionQuality
    public LinkQuality RxConnectionQuality
    {
        get { return rxConnectionQuality; }
        set { rxConnectionQuality = value; }
    }

    // packet
    public TransportPacket Packet
    {
        get { return packet; }
        set { packet = value; }
    }

    // no-arg constructor
    public LinkPacketReceived()
    {
        // Deserialize fills these nested objects in place through the getters, so they must exist
        // before it runs or it would throw on a null reference.
        source = new InterfaceAddress();
        rxConnectionQuality = new LinkQuality();
        packet = new TransportPacket();
    }

    // args constructor
    public LinkPacketReceived(InterfaceAddress source, LinkQuality rxConnectionQuality, TransportPacket packet)
    {
        // source
        this.source = source;

        // rxConnectionQuality
        this.rxConnectionQuality = rxConnectionQuality;

        // packet
        this.packet = packet;
    }

    public byte[] ToBytes()
    {
        // The array is exactly SerialLength bytes long, so SerialLength must equal what Serialize
        // writes or the write would run past the end.
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Returns the offset just after the last byte written, so a caller can place further data
    /// right behind this message.
    /// </summary>
    public int Serialize(byte[] buffer, int offset)
    {
        // source
        offset = Source.SerializeInto(buffer, offset);

        // rxConnectionQuality
        offset = RxConnectionQuality.WriteTo(buffer, offset);

        // packet
        offset = Packet.serialize(buffer, offset);

        return offset;
    }

    public static LinkPacketReceived FromBytes(byte[] data)
    {
        return FromBytes(data, 0);
    }

    public static LinkPacketReceived FromBytes(byte[] data, int offset)
    {
        LinkPacketReceived result = new LinkPacketReceived();
        // The end offset returned by Deserialize is discarded here, so call Deserialize directly
        // when the number of bytes consumed is needed.
        result.Deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Reads in exactly the order Serialize writes and returns the offset after the packet, so
    /// consecutive messages can be parsed by chaining calls.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset)
    {
        // source
        offset = Source.ReadFrom(buffer, offset);

        // rxConnectionQuality
        offset = RxConnectionQuality.ReadFrom(buffer, offset);

        // packet
        offset = Packet.deserialize(buffer, offset);

        return offset;
    }

    public int SerialLength()
    {
        int length = 0;

        // field: source
        length += Source.GetSize();

        // field: rxConnectionQuality
        length += RxConnectionQuality.GetSerializedSize();

        // field: packet
        length += Packet.serialLength();

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "source: ";
        text += Source.ToString();
        text += ", ";
        text += "rxConnectionQuality: ";
        text += RxConnectionQuality.ToString();
        text += ", ";
        text += "packet: ";
        text += Packet.ToString();
        // The trailing newline makes each message end its own line when several are concatenated.
        text += "}\n";
        return text;
    }
}

public class LinkSendPacket : ITrailerCodec
{
    // link_id
    private ushort linkId;

    // destination
    private InterfaceAddress destination;

    // packet
    private TransportPacket packet;

    // link_id
    public ushort LinkId
    {
        get { return linkId; }
        set { linkId = value; }
    }

    // destination
    public InterfaceAddress Destination
    {
        get { return destination; }
        set { destination = value; }
    }

    // packet
    public TransportPacket Packet
    {
        get { return packet; }
        set { packet = value; }
    }

    // no-arg constructor
    public LinkSendPacket()
    {
        // linkId keeps its default of 0 until it is set or deserialized.
        destination = new InterfaceAddress();
        packet = new TransportPacket();
    }

    // args constructor
    public LinkSendPacket(ushort linkId, InterfaceAddress destination, TransportPacket packet)
    {
        // link_id
        this.linkId = linkId;

        // destination
        this.destination = destination;

        // packet
        this.packet = packet;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }

    public int Serialize(byte[] buffer, int offset)
    {
        // link_id
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, LinkId);

        // destination
        offset = Destination.SerializeInto(buffer, offset);

        // packet
        offset = Packet.serialize(buffer, offset);

        return offset;
    }

    public static LinkSendPacket FromBytes(byte[] data)
    {
        return FromBytes(data, 0);
    }

    public static LinkSendPacket FromBytes(byte[] data, int offset)
    {
        LinkSendPacket result = new LinkSendPacket();
        result.Deserialize(data, offset);
        return result;
    }

    public int Deserialize(byte[] buffer, int offset)
    {
        // link_id
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out linkId);

        // destination
        offset = Destination.ReadFrom(buffer, offset);

        // packet
        offset = Packet.deserialize(buffer, offset);

        return offset;
    }

    public int SerialLength()
    {
        int length = 0;

        // field: link_id
        length += 2;

        // field: destination
        length += Destination.GetSize();

        // field: packet
        length += Packet.serialLength();

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "link_id: ";
        // The x4 format pads to four lowercase hex digits, so an id of 255 prints as 0x00ff.
        text = text + "0x" + LinkId.ToString("x4");
        text += ", ";
        text += "destination: ";
        text += Destination.ToString();
        text += ", ";
        text += "packet: ";
        text += Packet.ToString();
        text += "}\n";
        return text;
    }
}
