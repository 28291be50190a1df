/*
 * Holds two TaggedPayload2 values, two 16-bit numbers, an option selector and a lamp state option
 * set, packed back to back in that order. ToBytes allocates exactly SectionLength bytes and
 * WriteSection fills them. FromBytesAt depends on the parameterless constructor allocating both
 * payloads, which ReadSection then fills in place before reading the remaining fields into backing
 * fields. The two enum fields take a number of bytes that depends on their current values, so
 * sizing must happen after they are set. All three serialization methods must change together
 * whenever a field is added or moved.
 */
using System.Text;

public class LampOptionsMessage : ISectionSerializer
{
    private TaggedPayload2 source;
    private TaggedPayload2 target;
    private ushort firstValue;
    private ushort secondValue;
    private EnumCodec.EOptionSelect option;
    private EnumCodec.SetLampStateOptions lampState;


    public TaggedPayload2 Source { get { return source; } set { source = value; } }
    public TaggedPayload2 Target { get { return target; } set { target = value; } }
    public ushort FirstValue { get { return firstValue; } set { firstValue = value; } }
    public ushort SecondValue { get { return secondValue; } set { secondValue = value; } }
    public EnumCodec.EOptionSelect Option { get { return option; } set { option = value; } }
    public EnumCodec.SetLampStateOptions LampState { get { return lampState; } set { lampState = value; } }



    /// <summary>
    /// Both payloads are created so a fresh instance can be read into directly. The numbers and
    /// enums start at zero or their default values.
    /// </summary>
    public LampOptionsMessage()
    {
        source = new TaggedPayload2();
        target = new TaggedPayload2();
    }

    /// <summary>
    /// All six values are stored as given. Both payloads must be non-null before the message is
    /// sized, written or read.
    /// </summary>
    public LampOptionsMessage(TaggedPayload2 sourcePayload, TaggedPayload2 targetPayload, ushort first, ushort second, EnumCodec.EOptionSelect optionSelect, EnumCodec.SetLampStateOptions lampStateOptions)
    {
        source = sourcePayload;
        target = targetPayload;
        firstValue = first;
        secondValue = second;
        option = optionSelect;
        lampState = lampStateOptions;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Source precedes target, and FirstValue precedes SecondValue. Swapping either pair here
    /// without doing the same in ReadSection would silently exchange their values on the other
    /// side.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = Source.SerializeTo(buf, pos);
        pos = Target.SerializeTo(buf, pos);
        pos = BigEndianCodec.WriteUInt16(buf, pos, FirstValue);
        pos = BigEndianCodec.WriteUInt16(buf, pos, SecondValue);
        pos = EnumCodec.WriteEOptionSelect(buf, pos, Option);
        pos = EnumCodec.WriteLampStateOptions(buf, pos, LampState);

        return pos;
    }

    public static LampOptionsMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static LampOptionsMessage FromBytesAt(byte[] buf, int pos)
    {
        LampOptionsMessage ret = new LampOptionsMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// Each step begins at the offset the previous one returned. A payload that reports a wrong
    /// length therefore shifts every field read after it.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = Source.ReadFrom(buf, pos);
        pos = Target.ReadFrom(buf, pos);
        pos = BigEndianCodec.ReadUInt16(buf, pos, out firstValue);
        pos = BigEndianCodec.ReadUInt16(buf, pos, out secondValue);
        pos = EnumCodec.ReadEOptionSelect(buf, pos, out option);
        pos = EnumCodec.ReadLampStateOptions(buf, pos, out lampState);

        return pos;
    }

    /// <summary>
    /// For example, payloads of 5 and 7 bytes plus 4 bytes for the two 16-bit values give 16, and
    /// the two enum sizes are added to that.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += Source.GetSerializedSize();
        sum += Target.GetSerializedSize();
        sum += 2;
        sum += 2;
        sum += EnumCodec.GetEOptionSelectSize(Option);
        sum += EnumCodec.GetLampStateOptionsLength(LampState);
        return sum;
    }

    /// <summary>
    /// Each field is preceded by its own lookup label. The two enums are appended through their
    /// default string conversion.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95247);
        str += Source.ToString();
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95479);
        str += Target.ToString();
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95473);
        str += StringLookup.GetString(23326) + FirstValue.ToString(StringLookup.GetString(23325));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95463);
        str += StringLookup.GetString(23326) + SecondValue.ToString(StringLookup.GetString(23325));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(20196);
        str += Option;
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(22241);
        str += LampState;
        str += StringLookup.GetString(24020);
        return str;
    }
}
