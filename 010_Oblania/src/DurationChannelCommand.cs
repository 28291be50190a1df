/*
 * Pairs a 32-bit duration with a LampCommand and encodes them as the duration followed by the
 * command's own bytes. The command writes, reads and sizes itself through WriteTo, ReadFrom and
 * GetSize. Each step hands the advanced offset to the next, so Serialize, Deserialize and
 * SerialLength must keep the same order.
 */
using Oblania.Types;
using System.Linq;

public class DurationChannelCommand : ICounterCodec
{
    public uint DurationMs {
        get { return durationMs; }
        set { this.durationMs = value; }
    }

    private uint durationMs;
    public LampCommand Command {
        get { return command; }
        set { this.command = value; }
    }

    private LampCommand command;

    //Default constructor
    public DurationChannelCommand(){
        // Deserialize reads into this existing command through ReadFrom, so it has to exist before
        // any read or the call would throw on null.
        command = new LampCommand();
    }

    //Constructor with field initialization
    public DurationChannelCommand(uint durationMs, LampCommand command) {
        this.durationMs = durationMs;
        this.command = command;
    }

    public byte[] Serialize(){
        // The buffer size comes from SerialLength, which is 4 for the duration plus
        // Command.GetSize().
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

    public static DurationChannelCommand Deserialize(byte[] buffer){
        return Deserialize3(buffer, 0);
    }

    public static DurationChannelCommand Deserialize3(byte[] buffer, int offset){
        DurationChannelCommand result = new DurationChannelCommand();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        // The command starts reading exactly where the 4-byte duration ended.
        offset = Command.ReadFrom(buffer, offset);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        size += 4;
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

        // Each ToString here ends with "}\n", so an object printed inside another carries its own
        // line break.
        result += "}\n";

        return result;
    }
}
