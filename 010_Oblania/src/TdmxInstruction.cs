/*
 * Carries a single TDMXType value, encoded, decoded and sized entirely through EnumCodec helpers,
 * so its byte width is whatever GetDmxTypeSize reports for the current value.
 */
using System;
using System.Linq;

public class TdmxInstruction : ICounterCodec
{
    /// <summary>
    /// The property is named Type while the backing field is dmxType; Deserialize fills the field
    /// directly through out.
    /// </summary>
    public EnumCodec.TDMXType Type {
        get { return dmxType; }
        set { this.dmxType = value; }
    }

    private EnumCodec.TDMXType dmxType;

    //Default constructor
    public TdmxInstruction(){
    }

    //Constructor with field initialization
    public TdmxInstruction(EnumCodec.TDMXType dmxType) {
        this.dmxType = dmxType;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        // A default-constructed instance writes the enum's zero value, since the default
        // constructor sets nothing.
        offset = EnumCodec.WriteDmxType(buffer, offset, Type);
        return offset;
    }

    public static TdmxInstruction Deserialize(byte[] buffer){
        return Deserialize6(buffer, 0);
    }

    public static TdmxInstruction Deserialize6(byte[] buffer, int offset){
        TdmxInstruction result = new TdmxInstruction();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        offset = EnumCodec.ReadDmxType(buffer, offset, out this.dmxType);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        // The size can be known only from the current value, so set Type before allocating a
        // buffer with it.
        size += EnumCodec.GetDmxTypeSize(Type);
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "type: ";
        // The enum is appended by name, not as hex like the numeric fields in the other classes.
        result += Type;

        result += "}\n";

        return result;
    }
}
