/*
 * Serializes a count-prefixed record where one Length byte governs two parallel arrays, each
 * capped at 50 entries, followed by a nested OblaniaStatus that reads and writes itself.
 * serialize, deserialize, serialLength and ToString all apply the same min(Length, 50) cap, which
 * keeps the computed size and the bytes written in step. FromBytes decodes into a default instance
 * whose 50-entry arrays and fresh Status receive the data in place.
 */
using System;
using System.Linq;
using System.Text;
using Oblania.Generated;

/// <summary>
/// Record with a 1-byte Length, then min(Length, 50) 16-bit words, then min(Length, 50) bytes, then
/// a OblaniaStatus. One Length counts both arrays.
/// </summary>
public class OblaniaDataMessage : IRecordSerializer {

    public const uint MaxWords = 50;
    public const uint MaxBytes = 50;
    private Byte _length;
    public Byte Length { get { return _length; } set { _length = value; } }
    public UInt16[] Words { get; set; }
    public Byte[] Bytes { get; set; }
    public OblaniaStatus Status { get; set; }

    /// <summary>
    /// Arrays are sized to the caps so deserialize can fill up to 50 entries of each without
    /// reallocating.
    /// </summary>
    public OblaniaDataMessage() { Words = new UInt16[50]; Bytes = new Byte[50]; Status = new OblaniaStatus(); }

    /// <summary>
    /// Arrays and Status are kept by reference. Words and Bytes must each hold min(Length, 50)
    /// entries, and Status must be non-null.
    /// </summary>
    public OblaniaDataMessage(Byte Length, UInt16[] Words, Byte[] Bytes, OblaniaStatus Status)
    {
        this.Length = Length;
        this.Words = Words;
        this.Bytes = Bytes;
        this.Status = Status;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        // Length is written as given, up to 255, while each array loop below stops at 50.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Length);
        for (int _i2 = 0; _i2 < Length && _i2 < MaxWords; _i2++) {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Words[_i2]);
        }
        for (int _i3 = 0; _i3 < Length && _i3 < MaxBytes; _i3++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Bytes[_i3]);
        }
        // Status follows both arrays, so its offset depends on Length.
        _cgen_offset = Status.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;

    }

    public static OblaniaDataMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static OblaniaDataMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        OblaniaDataMessage _cgen_tmp = new OblaniaDataMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _length);
        for (int _i2 = 0; _i2 < Length && _i2 < MaxWords; _i2++) {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out Words[_i2]);
        }
        // The byte array starts only after all capped words are read, so a wrong Length shifts
        // every later field, including Status.
        for (int _i3 = 0; _i3 < Length && _i3 < MaxBytes; _i3++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out Bytes[_i3]);
        }
        _cgen_offset = Status.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// Example: Length = 3 gives 1 + 6 + 3 + status length. Length = 200 is capped to 50 and gives
    /// 1 + 100 + 50 + status length.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += 1;
                _cgen_tmp += ((int)Math.Min(Length, MaxWords) * 2);
                _cgen_tmp += ((int)Math.Min(Length, MaxBytes) * 1);
            _cgen_tmp += Status.serialLength();
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"numberDevice\": ";
        _cgen_tmp += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23495));
        _cgen_tmp += ", ";
        _cgen_tmp += "\"dmxSlots\": [";
        String _sep4 = " ";
        for (int _i4 = 0; _i4 < Length && _i4 < MaxWords; _i4++) {
            _cgen_tmp += _sep4;
            _cgen_tmp += StringLookup.GetString(23326) + Words[_i4].ToString(StringLookup.GetString(23325));
            _sep4 = ", ";
        }
        _cgen_tmp += "]";
        _cgen_tmp += ", ";
        _cgen_tmp += "\"dipSwitch\": [";
        String _sep5 = " ";
        for (int _i5 = 0; _i5 < Length && _i5 < MaxBytes; _i5++) {
            _cgen_tmp += _sep5;
            _cgen_tmp += StringLookup.GetString(23326) + Bytes[_i5].ToString(StringLookup.GetString(23495));
            _sep5 = ", ";
        }
        _cgen_tmp += "]";
        _cgen_tmp += ", ";
        _cgen_tmp += "\"Status\": ";
        _cgen_tmp += Status;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
