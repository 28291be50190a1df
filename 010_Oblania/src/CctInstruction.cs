/*
 * Holds one colour-temperature lamp setting together with a duration, a fade time and a fade type,
 * and converts it to and from a byte buffer. Serialize, Deserialize and SerialLength walk the same
 * four fields in the same order: lamp state, duration, fade, then fade type. Each step takes an
 * offset and returns the offset just past what it wrote or read, and the next step starts there.
 * Deserialize fills an existing instance in place, so the object must already own a lamp state to
 * read into.
 */
using System.Linq;

public class CctInstruction : ICounterCodec
{
    public ColorTemperatureSettings LampState {
        get { return lampState; }
        set { this.lampState = value; }
    }

    private ColorTemperatureSettings lampState;
    public uint DurationMs {
        get { return durationMs; }
        set { this.durationMs = value; }
    }

    private uint durationMs;
    public uint FadeMs {
        get { return fadeMs; }
        set { this.fadeMs = value; }
    }

    private uint fadeMs;
    public EnumCodec.FadeType FadeType {
        get { return fadeType; }
        set { this.fadeType = value; }
    }

    private EnumCodec.FadeType fadeType;

    //Default constructor
    public CctInstruction(){
        // The lamp state is created here because Deserialize reads into the existing object rather
        // than replacing it; with a null lamp state the first read would throw.
        lampState = new ColorTemperatureSettings();
    }

    //Constructor with field initialization
    public CctInstruction(ColorTemperatureSettings lampState, uint durationMs, uint fadeMs, EnumCodec.FadeType fadeType) {
        this.lampState = lampState;
        this.durationMs = durationMs;
        this.fadeMs = fadeMs;
        this.fadeType = fadeType;
    }

    /// <summary>
    /// Allocates exactly SerialLength bytes and writes from offset 0, so SerialLength must count
    /// every byte Serialize writes or the write runs past the end of the array.
    /// </summary>
    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        offset = LampState.Serialize(buffer, offset);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)DurationMs);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)FadeMs);
        offset = EnumCodec.WriteFadeType(buffer, offset, FadeType);
        return offset;
    }

    public static CctInstruction Deserialize(byte[] buffer){
        // The end offset returned by the instance Deserialize is dropped here; a caller that needs
        // to know how many bytes were consumed calls the instance method directly.
        return Deserialize2(buffer, 0);
    }

    public static CctInstruction Deserialize2(byte[] buffer, int offset){
        CctInstruction result = new CctInstruction();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        offset = LampState.Deserialize(buffer, offset);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.fadeMs);
        offset = EnumCodec.ReadFadeType(buffer, offset, out this.fadeType);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        size += LampState.SerialLength();
        // Four bytes each for the two 32-bit values, duration first and then fade, matching the
        // write order.
        size += 4;
        size += 4;
        size += EnumCodec.GetFadeTypeSize(FadeType);
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "lampState: ";
        result += LampState.ToString();
        result += ", ";
        result += "durationMs: ";
        // x8 pads to eight lowercase hex digits, e.g. a duration of 1000 prints as 0x000003e8.
        result += "0x" + DurationMs.ToString("x8");
        result += ", ";
        result += "fadeMs: ";
        result += "0x" + FadeMs.ToString("x8");
        result += ", ";
        result += "fadeType: ";
        result += FadeType;

        result += "}\n";

        return result;
    }
}
