/*
 * Wraps a single identified handle and hands all encoding to it: serialize calls WriteTo,
 * deserialize calls ReadFrom and serialLength calls GetSize. The wire form is therefore exactly
 * the handle's own. The default constructor creates a handle so that FromBytes has an object to
 * read into.
 */
using Oblania.Types;
/** Open a new file transfer */
public class HandleMessage2 : SerializableBase
{
    private IdentifiedHandle handle;

    public IdentifiedHandle Handle
    {
        get
        {
            return handle;
        }
        set
        {
            handle = value;
        }
    }

    public HandleMessage2()
    {
        handle = new IdentifiedHandle();
    }

    public HandleMessage2(IdentifiedHandle handleValue)
    {
        handle = handleValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Handle.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static HandleMessage2 FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static HandleMessage2 FromBytesAt(byte[] data, int offset)
    {
        HandleMessage2 val = new HandleMessage2();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + this.Handle.GetSize();
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "handle: ";
        // The text comes from the handle's own ToString, wrapped in braces under the label handle.
        text = text + this.Handle.ToString();
        text = text + "}\n";
        return text;
    }
}
