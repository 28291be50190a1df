/*
 * Wraps one LampCommand as a message and converts it to and from bytes; the encoding is exactly
 * the command's own, with no header or length prefix added. ToBytes sizes a buffer with
 * serialLength and fills it with serialize, while FromBytesAt builds a default instance and reads
 * into its command in place.
 */
using Oblania.Types;
public partial class CommandMessage : SerializableBase {
    private LampCommand command;
    public LampCommand Command {
        get {
            return command;
        }
        set {
            command = value;
        }
    }
    #region Constructors
    public CommandMessage() {
        command = new LampCommand();
    }
    public CommandMessage(LampCommand command) {
        this.command = command;
    }
    #endregion
    #region Serializacion/Deserializacion
    /// <summary>
    /// The buffer is sized by serialLength first, so the command's GetSize and WriteTo must agree
    /// on the byte count.
    /// </summary>
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Command.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static CommandMessage FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static CommandMessage FromBytesAt(byte[] src, int offset) {
        CommandMessage output = new CommandMessage();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Command.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += this.Command.GetSize();
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "cmd: ";
        output += this.Command.ToString();
        output += "}\n";
        return output;
    }
    #endregion
}
