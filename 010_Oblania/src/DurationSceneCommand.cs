/*
 * Encodes a 32-bit duration followed by a KeypadMessage2, with the duration written first and the
 * message's own bytes after it. The message handles its part through WriteTo, ReadFrom and
 * GetSize. All three codec methods share the same order and thread one offset through.
 */
using Oblania.Types;
using System.Linq;

public class DurationSceneCommand : ICounterCodec
{
    public uint DurationMs {
        get { return durationMs; }
        set { this.durationMs = value; }
    }

    private uint durationMs;
    public KeypadMessage2 Command {
        get { return command; }
        set { this.command = value; }
    }

    private KeypadMessage2 command;

    //Default constructor
    public DurationSceneCommand(){
        // Deserialize reads into this existing message, so the default constructor must create it
        // first.
        command = new KeypadMessage2();
    }

    //Constructor with field initialization
    public DurationSceneCommand(uint durationMs, KeypadMessage2 command) {
        // Both values are stored as given; a null command makes the codec methods throw on first
        // use.
        this.durationMs = durationMs;
        this.command = command;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)DurationMs);
        offset = Command.WriteTo(buffer, offset);
        return offset;
    }

    public static DurationSceneCommand Deserialize(byte[] buffer){
        // Reads from the start of the buffer; use the instance Deserialize when the end offset is
        // needed.
        return DeserializeAt(buffer, 0);
    }

    public static DurationSceneCommand DeserializeAt(byte[] buffer, int offset){
        DurationSceneCommand result = new DurationSceneCommand();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        // After the 4-byte duration, the message reads from the advanced offset and returns where
        // it stopped.
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        offset = Command.ReadFrom(buffer, offset);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        size += 4;
        // Four bytes for the duration plus the message's GetSize.
        size += Command.GetSize();
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "durationMs: ";
        result += "0x" + DurationMs.ToString("x8");
        result += ", ";
        result += "cmd: ";
        result += Command;

        result += "}\n";

        return result;
    }
}
