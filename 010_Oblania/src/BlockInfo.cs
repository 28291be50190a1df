/*
 * Holds a handle, a content type and a 32-bit block count, and converts them to and from a byte
 * buffer in that fixed order. ToBytes first asks serialLength for the buffer size and then has
 * serialize fill the buffer, so the length sum and the write sequence must stay in step.
 * deserialize reads the same three fields in the same order. serialize and deserialize each take
 * an offset and return the offset just past their last field, so a caller can chain records in one
 * buffer.
 */
using Oblania.Types;
/** Close a file transfer */
public class BlockInfo : SerializableBase
{
    private IdentifiedHandle handle;

    private EnumCodec.ContentType contentType;

    private uint sizeInBlocks;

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

    public uint SizeInBlocks
    {
        get
        {
            return sizeInBlocks;
        }
        set
        {
            sizeInBlocks = value;
        }
    }

    public BlockInfo()
    {
        // The handle is created here so that deserialize, which calls Handle.ReadFrom, has an
        // object to read into. The other constructor keeps whatever handle it is given.
        handle = new IdentifiedHandle();
    }

    public BlockInfo(IdentifiedHandle handleValue, EnumCodec.ContentType contentTypeValue, uint sizeInBlocksValue)
    {
        handle = handleValue;
        contentType = contentTypeValue;
        sizeInBlocks = sizeInBlocksValue;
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
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, this.ContentType);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.SizeInBlocks);
        return _cgen_offset;
    }

    public static BlockInfo FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static BlockInfo FromBytesAt(byte[] data, int offset)
    {
        BlockInfo val = new BlockInfo();
        // The end offset returned by deserialize is dropped here. A caller that needs to know how
        // many bytes were consumed calls deserialize on an instance itself.
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out this.contentType);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.sizeInBlocks);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + this.Handle.GetSize();
        length = length + EnumCodec.ContentTypeSize(this.ContentType);
        // Four bytes for the uint written by WriteUInt32. The handle and content type sizes are
        // asked of their own codecs, which take the current value.
        length = length + 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "handle: ";
        text = text + Handle.ToString();
        text = text + ", ";
        text = text + "type: ";
        text = text + ContentType.ToString();
        text = text + ", ";
        text = text + "sizeInBlocks: ";
        // The block count prints as eight hex digits, so 300 becomes 0x0000012c.
        text = text + "0x" + SizeInBlocks.ToString("x8");
        text = text + "}\n";
        return text;
    }
}
