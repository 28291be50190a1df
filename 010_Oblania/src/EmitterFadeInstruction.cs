/*
 * Holds six per-emitter light settings plus a duration, a fade time and a fade type. It encodes
 * them as the six emitters in index order, followed by the two 32-bit values and the fade type.
 * Serialize, Deserialize and SerialLength each loop over exactly six emitters and then handle the
 * same three fields, advancing one shared offset. Deserialize reads into the emitter objects
 * already in the array, so every slot must be filled beforehand.
 */
using System.Linq;

public class EmitterFadeInstruction : ICounterCodec
{
    public LightSettings[] Emitters {
        get { return emitters; }
        set { this.emitters = value; }
    }

    private LightSettings[] emitters;
    /// <summary>
    /// The codec loops below use the literal 6, which matches this value.
    /// </summary>
    public const uint EmitterCount = 6;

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
    public EmitterFadeInstruction(){
        // Each slot gets its own LightSettings so Deserialize has an object to read into; a null
        // slot would throw on the first emitter read.
        emitters = new LightSettings[6];
        for (int index=0;index<Emitters.Length;index++) {
            Emitters[index] = new LightSettings();
        }
    }

    //Constructor with field initialization
    public EmitterFadeInstruction(LightSettings[] emitters, uint durationMs, uint fadeMs, EnumCodec.FadeType fadeType) {
        // The array is stored as passed, not copied. It must hold at least six non-null entries,
        // because the codec loops index 0 to 5 regardless of its Length.
        this.emitters = emitters;
        this.durationMs = durationMs;
        this.fadeMs = fadeMs;
        this.fadeType = fadeType;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        // Emitter 0 comes first in the buffer and emitter 5 last, before the duration.
        for (int index=0;index<6;index++) {
            offset = Emitters[index].Serialize(buffer, offset);
        }
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)DurationMs);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)FadeMs);
        offset = EnumCodec.WriteFadeType(buffer, offset, FadeType);
        return offset;
    }

    public static EmitterFadeInstruction Deserialize(byte[] buffer){
        return Deserialize7(buffer, 0);
    }

    public static EmitterFadeInstruction Deserialize7(byte[] buffer, int offset){
        EmitterFadeInstruction result = new EmitterFadeInstruction();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        // Each emitter reads in place from the offset where the previous one stopped.
        for (int index=0;index<6;index++) {
            offset = Emitters[index].Deserialize(buffer, offset);
        }
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.fadeMs);
        offset = EnumCodec.ReadFadeType(buffer, offset, out this.fadeType);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        // Emitters are sized one by one because each LightSettings reports its own length. The
        // total is their sum, plus 8 bytes for duration and fade, plus the fade type size.
        for (int index=0;index<6;index++) {
            size += Emitters[index].SerialLength();
        }
        size += 4;
        size += 4;
        size += EnumCodec.GetFadeTypeSize(FadeType);
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "emitters: ";
        string emitters_sep = "[";
        // Prints as [e0, e1, ...]: the separator starts as the opening bracket and becomes a comma
        // after the first element.
        for (int index=0;index<6;index++) {
            result += emitters_sep;
            result += Emitters[index].ToString();
            emitters_sep = ", ";
        }
        result += "]";
        result += ", ";
        result += "durationMs: ";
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
