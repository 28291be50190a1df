/*
 * Wraps a MasterSettings object and hands every step of encoding to it. serialize calls its
 * WriteTo, deserialize its ReadFrom and serialLength its GetSize, so the byte layout belongs
 * entirely to that object. ToByteArray relies on GetSize and WriteTo agreeing on the length.
 */
using Oblania.Types;
public class CommandMessage2 : SerializableBase
{
    private MasterSettings command;
    public MasterSettings Command { get { return command; } set { command = value; } }
    public CommandMessage2()
    {
        // Allocated here because deserialize reads into the existing Command rather than creating
        // one, and FromBytesAt starts from this constructor.
        this.command = new MasterSettings();
    }
    public CommandMessage2(MasterSettings command)
    {
        this.command = command;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Command.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static CommandMessage2 FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static CommandMessage2 FromBytesAt(byte[] bytes, int offset)
    {
        var result = new CommandMessage2(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Command.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += this.Command.GetSize();
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "cmd: ";
        result += this.Command.ToString();
        result += "}\n";
        return result;
    }
}
