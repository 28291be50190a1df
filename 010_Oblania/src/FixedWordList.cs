/*
 * Wraps exactly four unsigned 32-bit words and encodes them back to back in index order, 16 bytes
 * in all.
 */
using System.Linq;

public class FixedWordList
{
    public uint[] Words {
        get { return words; }
        set { this.words = value; }
    }

    private uint[] words;
    public const uint WordCount = 4;

    //Default constructor
    public FixedWordList(){
        // Deserialize writes into this array slot by slot, so it must already exist with four
        // elements.
        words = new uint[4];
    }

    //Constructor with field initialization
    public FixedWordList(uint[] words) {
        // The array reference is kept as given. Fewer than four elements makes Serialize and
        // Deserialize throw, and elements past the fourth are ignored.
        this.words = words;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        for (int index=0;index<4;index++) {
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)Words[index]);
        }
        return offset;
    }

    public static FixedWordList Deserialize(byte[] buffer){
        return DeserializeAt(buffer, 0);
    }

    public static FixedWordList DeserializeAt(byte[] buffer, int offset){
        FixedWordList result = new FixedWordList();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        for (int index=0;index<4;index++) {
            // Each word is written straight into its array slot through the out argument.
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.words[index]);
        }
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        // Four words of four bytes each; the length is fixed and does not depend on the values.
        size += 16;
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "list: ";
        string list_sep = "[";
        for (int index=0;index<4;index++) {
            result += list_sep;
            // E.g. a word of 255 prints as 0x000000ff.
            result += "0x" + Words[index].ToString("x8");
            list_sep = ", ";
        }
        result += "]";
        result += "}\n";

        return result;
    }
}
