/// <summary>
/// A two-byte record of a hop count followed by an id. It has the same ToBytes and FromBytes round
/// trip as the other records, but it is sized by GetSerializedSize instead of SerialLength and does
/// not implement IGroupCodec.
/// </summary>
public class RouteHop
{
    private byte _hops;
    private byte _id;

    public byte Hops
    {
        get
        {
            return _hops;
        }
        set
        {
            _hops = value;
        }
    }

    public byte HopId
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public RouteHop()
    {
    }

    public RouteHop(byte hops, byte id) : this()
    {
        this._hops = hops;
        this._id = id;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[GetSerializedSize()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        // Hop count goes first and id second, and Deserialize reads them back in the same order.
        offset = PrimitiveCodec.WriteByte(buf, offset, Hops);
        offset = PrimitiveCodec.WriteByte(buf, offset, HopId);
        return offset;
    }

    public static RouteHop FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static RouteHop FromBytesAt(byte[] buf, int offset)
    {
        RouteHop result = new RouteHop();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        // Consumes two bytes starting at offset and returns the offset after the id.
        offset = PrimitiveCodec.ReadByte(buf, offset, out _hops);
        offset = PrimitiveCodec.ReadByte(buf, offset, out _id);
        return offset;
    }

    public int GetSerializedSize()
    {
        int length = 0;
        // Always 2: one byte each for Hops and HopId.
        length++;
        length++;
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "hops: ";
        // Printed under the labels hops and id, e.g. {hops: 0x03, id: 0x0a}.
        str += "0x" + Hops.ToString("x2");
        str += ", ";
        str += "id: ";
        str += "0x" + HopId.ToString("x2");
        str += "}\n";
        return str;
    }
}
