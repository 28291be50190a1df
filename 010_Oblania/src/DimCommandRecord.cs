/*
 * Pairs a lamp state transition with a 16-bit id and converts both to and from bytes. The
 * transition object writes or reads itself first, and two bytes for DimId follow. serialLength
 * adds the transition's own size to 2, and ToByteArray allocates that many bytes before
 * serializing at offset 0.
 */
using Oblania.Types;
public class DimCommandRecord : SerializableBase
{
    private LampStateTransition command;

    private ushort dimId;

    public LampStateTransition Command
    {
        get
        {
            return this.command;
        }
        set
        {
            this.command = value;
        }
    }

    public ushort DimId
    {
        get
        {
            return this.dimId;
        }
        set
        {
            this.dimId = value;
        }
    }

    public DimCommandRecord()
    {
        // deserialize reads into this existing object through ReadFrom, so it has to be created
        // here before FromBytesAt calls deserialize.
        this.command = new LampStateTransition();
    }

    public DimCommandRecord(LampStateTransition command, ushort dimId) : 
            base()
    {
        this.command = command;
        this.dimId = dimId;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The transition goes first, so DimId's position depends on how many bytes the transition
        // writes.
        _cgen_offset = this.Command.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.DimId);
        return _cgen_offset;
    }

    public static DimCommandRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static DimCommandRecord FromBytesAt(byte[] bytes, int offset)
    {
        DimCommandRecord record = new DimCommandRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Command.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dimId);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The variable part comes from the transition itself, and the added 2 is DimId.
        length += this.Command.GetSize();
        length += 2;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "cmd: ";
        text += this.Command.ToString();
        text += ", ";
        text += "dimId: ";
        // "x4" pads to four hex digits, so 31 prints as 0x001f.
        text = text + "0x" + this.DimId.ToString("x4");
        text += "}\n";
        return text;
    }
}
