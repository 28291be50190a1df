/*
 * Holds a fixture type, an options value and a length-prefixed payload, and converts them to and
 * from bytes in that order. The fixture type and options go through EnumCodec, then DataLength
 * takes two bytes, then the payload bytes follow. DataLength is written and read as given, but the
 * payload is capped at four bytes on both sides, and serialLength applies the same cap, so all
 * three methods agree on the record's size.
 */
using System;
public class DmxFixtureConfig : IRecordSerializer {
    /// <summary>
    /// This is the cap used when printing. serialize, deserialize and serialLength use a literal 4,
    /// which must stay equal to it.
    /// </summary>
    public const uint MaxPayloadLength = 4u;
    private EnumCodec.DmxFixtureType fixtureType;
    private EnumCodec.DmxOptions options;
    private ushort dataLength;
    private byte[] data;
    public EnumCodec.DmxFixtureType FixtureType {
        get {
            return fixtureType;
        }
        set {
            fixtureType = value;
        }
    }
    public EnumCodec.DmxOptions Options {
        get {
            return options;
        }
        set {
            options = value;
        }
    }
    public ushort DataLength {
        get {
            return dataLength;
        }
        set {
            dataLength = value;
        }
    }
    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }
    /// <summary>
    /// Allocates the 4-byte buffer that deserialize fills in place; deserialize never replaces this
    /// array.
    /// </summary>
    public DmxFixtureConfig() {
        data = new byte[4];
    }
    /// <summary>
    /// Keeps the caller's array itself, and serialize later indexes its first min(dataLength, 4)
    /// entries.
    /// </summary>
    public DmxFixtureConfig(EnumCodec.DmxFixtureType fixtureType, EnumCodec.DmxOptions options, ushort dataLength, byte[] data) {
        this.fixtureType = fixtureType;
        this.options = options;
        this.dataLength = dataLength;
        this.data = data;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteDmxFixtureType(_cgen_dest, _cgen_offset, FixtureType);
        _cgen_offset = EnumCodec.WriteDmxOptions(_cgen_dest, _cgen_offset, Options);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, DataLength);
        // Example: a DataLength of 10 writes 10 into the length field but only Data[0] to Data[3],
        // so the record takes the two enum sizes plus 2 plus 4 bytes.
        for (int i = 0; i < DataLength && i < 4; i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }
    public static DmxFixtureConfig FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static DmxFixtureConfig FromBytesAt(byte[] bytes, int offset) {
        DmxFixtureConfig result = new DmxFixtureConfig();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadDmxFixtureType(_cgen_src, _cgen_offset, out fixtureType);
        _cgen_offset = EnumCodec.ReadDmxOptions(_cgen_src, _cgen_offset, out options);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out dataLength);
        // Consumes min(DataLength, 4) payload bytes, the same count serialize wrote, so the
        // returned offset is right even when the length field is above the cap.
        for (int i = 0; i < DataLength && i < 4; i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += EnumCodec.SizeOfDmxFixtureType(FixtureType);
        length += EnumCodec.SizeOfDmxOptions(Options);
        length += 2;
        // A DataLength of 0 adds nothing, and any value above 4 adds exactly 4.
        length += (int)System.Math.Min((uint)DataLength, 4u);
        return length;
    }
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21715);
        text += FixtureType.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22241);
        text += Options.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22231);
        text = text + StringLookup.GetString(23326) + DataLength.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22232);
        // One looked-up separator goes before the first byte and another before each later byte,
        // which is why separator is reassigned inside the loop.
        string separator = StringLookup.GetString(23497);
        int i;
        for (i = 0; i < DataLength && i < MaxPayloadLength; i++) {
            text += separator;
            text = text + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
