/*
 * Packs an InterfacePayload, an ImageVersion and a DataPacket2 into one byte sequence and reads
 * them back in the same order. Writing and reading each pass an offset through the three parts in
 * turn, and every step returns the offset just past what it handled. ToBytes first sizes its
 * buffer with PayloadLength and then writes from zero. FromBytes and FromBytesAt make a packet
 * with new parts and fill those parts by reading into them.
 */
using System.Text;

public class StatePacket : IPayloadSerializer
{
    private InterfacePayload header;
    private ImageVersion body;
    private DataPacket2 trailer;

    public InterfacePayload Header
    {
        get
        {
            return header;
        }
        set
        {
            header = value;
        }
    }
    public ImageVersion Body
    {
        get
        {
            return body;
        }
        set
        {
            body = value;
        }
    }
    public DataPacket2 Trailer
    {
        get
        {
            return trailer;
        }
        set
        {
            trailer = value;
        }
    }

    /// <summary>
    /// Each part starts as a new instance, so FromBytesAt has objects to read into.
    /// </summary>
    public StatePacket()
    {
        header = new InterfacePayload();
        body = new ImageVersion();
        trailer = new DataPacket2();
    }

    public StatePacket(InterfacePayload headerValue, ImageVersion bodyValue, DataPacket2 trailerValue)
    {
        header = headerValue;
        body = bodyValue;
        trailer = trailerValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[PayloadLength()];
        WritePayload( buffer, 0 );
        return buffer;
    }

    /// <summary>
    /// Parts go header, body, trailer, and ReadPayload must keep that order; the offset returned is
    /// where any following data would begin.
    /// </summary>
    public int WritePayload(byte[] buffer, int offset)
    {
        offset = Header.WriteTo( buffer, offset );
        offset = Body.WriteTo( buffer, offset );
        offset = Trailer.serialize( buffer, offset );
        return offset;
    }

    public static StatePacket FromBytes(byte[] data)
    {
        return FromBytesAt( data, 0 );
    }

    public static StatePacket FromBytesAt(byte[] data, int offset)
    {
        StatePacket packet = new StatePacket();
        packet.ReadPayload( data, offset );
        return packet;
    }

    public int ReadPayload(byte[] buffer, int offset)
    {
        offset = Header.ReadFrom( buffer, offset );
        offset = Body.ReadFrom( buffer, offset );
        offset = Trailer.deserialize( buffer, offset );
        return offset;
    }

    /// <summary>
    /// Sums the three parts' own sizes; ToBytes relies on this being exactly the number of bytes
    /// WritePayload writes.
    /// </summary>
    public int PayloadLength()
    {
        int length = 0;
        length += Header.GetSerializedLength();
        length += Body.GetSize();
        length += Trailer.serialLength();
        return length;
    }

    /// <summary>
    /// Joins looked-up strings around each part's own text, in header, body, trailer order.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString( 23614 );
        text += StringLookup.GetString( 17221 );
        text += Header.ToString();
        text += StringLookup.GetString( 23589 );
        text += StringLookup.GetString( 85712 );
        text += Body.ToString();
        text += StringLookup.GetString( 23589 );
        text += StringLookup.GetString( 30354 );
        text += Trailer.ToString();
        text += StringLookup.GetString( 24020 );
        return text;
    }
}
