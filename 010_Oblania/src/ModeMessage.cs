/*
 * Wraps a single TDMXType value and moves it to and from bytes through the EnumCodec helpers.
 * ToBytes sizes the buffer from the current value and writes it, and FromBytesAt reads into a
 * fresh instance.
 */
using System.Text;

public class ModeMessage : ISectionSerializer
{
    private EnumCodec.TDMXType kind;


    public EnumCodec.TDMXType Kind { get { return kind; } set { kind = value; } }



    /// <summary>
    /// Kind stays at the enum's default value until it is set or read.
    /// </summary>
    public ModeMessage()
    {
    }

    public ModeMessage(EnumCodec.TDMXType dmxRole)
    {
        kind = dmxRole;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    public int WriteSection(byte[] buf, int pos)
    {
        pos = EnumCodec.WriteDmxRole(buf, pos, Kind);

        return pos;
    }

    public static ModeMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static ModeMessage FromBytesAt(byte[] buf, int pos)
    {
        ModeMessage ret = new ModeMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// The value is read into the backing field because out cannot target a property.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = EnumCodec.ReadDmxRole(buf, pos, out kind);

        return pos;
    }

    /// <summary>
    /// The size depends on the value itself, so ToBytes must run after Kind is set.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += EnumCodec.SizeOfDmxRole(Kind);
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(22132);
        str += Kind;
        str += StringLookup.GetString(24020);
        return str;
    }
}
