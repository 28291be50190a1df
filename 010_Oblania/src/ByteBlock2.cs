using System;
using System.Linq;

/// <summary>
/// Fixed 16-byte opaque block, copied byte for byte with no length prefix.
/// </summary>
public class ByteBlock2
{
    public const uint BlockLength = 16;

    private byte[] bytes;

    public byte[] Bytes
    {
        get{return bytes;}
        set{bytes = value;}
    }

    public ByteBlock2()
    {
        bytes = new byte[16];
    }

    /// <summary>
    /// Keeps the caller's array by reference; fewer than 16 bytes makes WriteTo throw, and bytes
    /// past 16 are ignored.
    /// </summary>
    public ByteBlock2(byte[] inBytes)
    {
        bytes = inBytes;
    }

    /// <summary>
    /// Convert the object to a byte array
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _data = new byte[this.GetSize()];
        WriteTo(_data, 0);
        return _data;
    }

    /// <summary>
    /// Convert the object to byte array and save to data array from a specific location
    /// </summary>
    public int WriteTo(byte[] data, int Offset)
    {

        for (int i = 0; i < 16; i++)
        {
            Offset = BigEndianCodec.WriteByte(data, Offset, Bytes[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Convert a byte array to a ByteBlock2 object
    /// </summary>
    public static ByteBlock2 FromBytes(byte[] dataBuffer)
    {
        return FromBytes(dataBuffer,0);
    }

    /// <summary>
    /// Convert a byte array to a ByteBlock2 object from a specific location
    /// </summary>
    public static ByteBlock2 FromBytes(byte[] dataBuffer, int Offset)
    {
        ByteBlock2 _result = new ByteBlock2();
        _result.ReadFrom(dataBuffer, Offset);
        return _result;
    }

    /// <summary>
    /// Convert byte array to members in object from a specific location
    /// </summary>
    public int ReadFrom(byte[] dataBuffer, int Offset)
    {

        for (int i = 0; i < 16; i++)
        {
            // Fills the existing array in place; the default constructor makes sure 16 slots
            // exist.
            Offset = BigEndianCodec.ReadByte(dataBuffer, Offset, out bytes[i]);
        }

        return Offset;
    }

    /// <summary>
    /// Get ByteBlock2 length
    /// </summary>
    public int GetSize()
    {
        int _length = 0;

        _length += 16;

        return _length;
    }


    public override string ToString()
    {
        string _result = StringLookup.GetString(23614);

        _result += StringLookup.GetString(20845);

        {
            string separator = StringLookup.GetString(23497);
            for (int i = 0; i < 16; i++)
            {
                _result += separator;
                _result = _result + StringLookup.GetString(23326) + Bytes[i].ToString(StringLookup.GetString(23495));
                separator = StringLookup.GetString(23589);
            }
        }

        _result += StringLookup.GetString(23479);
        _result += StringLookup.GetString(24020);

        return _result;
    }
}
