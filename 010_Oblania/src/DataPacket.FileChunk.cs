/*
 * Carries one chunk of a larger transfer: the content type, the packet count, the total length,
 * this chunk's start offset and byte count, and up to 64 payload bytes. The header fields go out
 * in a fixed order, followed by the payload. The payload's length on the wire is NumBytes capped
 * at 64, and serialize, deserialize and serialLength all apply that cap, so the buffer ToBytes
 * allocates matches what is written. A reader must decode NumBytes before it knows where the
 * record ends.
 */
using System;

/** A single chunk of a file in xfer */
public class DataPacket : SerializableBase
{
    /// <summary>
    /// Upper bound on payload bytes per packet. The serialize and deserialize loops use the literal
    /// 64 while serialLength uses this constant, so all three must change together.
    /// </summary>
    public const uint MaxDataBytes = 64u;

    /** What file is this part of? */
    private EnumCodec.ContentType contentType;

    /** Number of packets in the file */
    private ushort packetCount;

    /** Number of bytes in the file */
    private uint totalLength;

    /** Start byte of this packet in the big file */
    private ushort startByte;

    /** Number of bytes in this packet of the file xfer */
    private ushort numBytes;

    /** Bytes of data in this packet */
    private byte[] data;

    public EnumCodec.ContentType ContentType
    {
        get
        {
            return contentType;
        }
        set
        {
            contentType = value;
        }
    }

    public ushort PacketCount
    {
        get
        {
            return packetCount;
        }
        set
        {
            packetCount = value;
        }
    }

    public uint TotalLength
    {
        get
        {
            return totalLength;
        }
        set
        {
            totalLength = value;
        }
    }

    public ushort StartByte
    {
        get
        {
            return startByte;
        }
        set
        {
            startByte = value;
        }
    }

    public ushort NumBytes
    {
        get
        {
            return numBytes;
        }
        set
        {
            numBytes = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }

    public DataPacket()
    {
        // Allocates a full 64-byte buffer so deserialize can fill data[index] for any NumBytes up
        // to the cap. The other constructor keeps the caller's array as given.
        data = new byte[64];
    }

    public DataPacket(EnumCodec.ContentType contentTypeValue, ushort packetCountValue, uint totalLengthValue, ushort startByteValue, ushort numBytesValue, byte[] dataValue)
    {
        contentType = contentTypeValue;
        packetCount = packetCountValue;
        totalLength = totalLengthValue;
        startByte = startByteValue;
        numBytes = numBytesValue;
        data = dataValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, this.ContentType);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.PacketCount);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.TotalLength);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.StartByte);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.NumBytes);
        // Writes min(NumBytes, 64) bytes. NumBytes 100 writes data[0] through data[63], and
        // NumBytes 0 writes no payload. Bytes in Data beyond NumBytes are not sent.
        for (int index = 0; index < NumBytes && index < 64; index++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[index]);
        }
        return _cgen_offset;
    }

    public static DataPacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static DataPacket FromBytesAt(byte[] bytes, int offset)
    {
        DataPacket val = new DataPacket();
        val.deserialize(bytes, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out this.contentType);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.packetCount);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.totalLength);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.startByte);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.numBytes);
        for (int index = 0; index < NumBytes && index < 64; index++)
        {
            // Reads into the existing data array rather than a new one, so entries past the
            // decoded count keep their earlier contents.
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[index]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + EnumCodec.ContentTypeSize(this.ContentType);
        length = length + 2;
        length = length + 4;
        length = length + 2;
        length = length + 2;
        // The header is the content type plus 2 + 4 + 2 + 2 bytes, and the payload adds NumBytes
        // capped at MaxDataBytes. For example, NumBytes 10 gives the content type size plus 20,
        // and NumBytes 200 gives it plus 74.
        length = length + (int) Math.Min((uint) NumBytes, MaxDataBytes);
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "type: ";
        text = text + ContentType.ToString();
        text = text + ", ";
        text = text + "num_packets: ";
        text = text + "0x" + PacketCount.ToString("x4");
        text = text + ", ";
        text = text + "total_length: ";
        text = text + "0x" + TotalLength.ToString("x8");
        text = text + ", ";
        text = text + "start_byte: ";
        text = text + "0x" + StartByte.ToString("x4");
        text = text + ", ";
        text = text + "num_bytes: ";
        text = text + "0x" + NumBytes.ToString("x4");
        text = text + ", ";
        text = text + "data: ";
        string separator = "[";
        // The printed list stops at NumBytes or at the array length, whichever is smaller, so a
        // Data array shorter than NumBytes does not throw here.
        for (int index = 0; index < NumBytes && index < Data.Length; index++)
        {
            text = text + separator;
            text = text + "0x" + Data[index].ToString("x2");
            separator = ", ";
        }
        text = text + "]";
        text = text + "}\n";
        return text;
    }
}
