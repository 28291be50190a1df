/*
 * Encodes a 32-bit duration followed by a GroupsCommand, sharing one running offset. The duration
 * is handled through PrimitiveCodec and the command through its own WriteTo, ReadFrom and GetSize.
 * The three codec methods must visit the two parts in the same order to stay compatible.
 */
using Oblania.Types;
using System.Linq;

public class DurationLoopCommand : ICounterCodec
{
    public uint DurationMs {
        get { return durationMs; }
        set { this.durationMs = value; }
    }

    private uint durationMs;
    public GroupsCommand Command {
        get { return command; }
        set { this.command = value; }
    }

    private GroupsCommand command;

    //Default constructor
    public DurationLoopCommand(){
        // The command must exist before Deserialize, because ReadFrom fills this instance in place
        // rather than returning a new one.
        command = new GroupsCommand();
    }

    //Constructor with field initialization
    public DurationLoopCommand(uint durationMs, GroupsCommand command) {
        // Both values are stored as given; passing a null command makes every later Serialize,
        // Deserialize or SerialLength call throw.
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

    public static DurationLoopCommand Deserialize(byte[] buffer){
        // Reads from offset 0 and discards the end offset that the instance Deserialize returns.
        return Deserialize5(buffer, 0);
    }

    public static DurationLoopCommand Deserialize5(byte[] buffer, int offset){
        DurationLoopCommand result = new DurationLoopCommand();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        offset = Command.ReadFrom(buffer, offset);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        // Four bytes for the duration; the command contributes whatever GetSize reports for its
        // current contents.
        size += 4;
        size += Command.GetSize();
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "durationMs: ";
        // E.g. a duration of 60000 prints as 0x0000ea60.
        result += "0x" + DurationMs.ToString("x8");
        result += ", ";
        result += "cmd: ";
        result += Command;

        result += "}\n";

        return result;
    }
}
