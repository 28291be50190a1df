/*
 * Handles a variable-length record: a packet mode encoded by EnumCodec, a 16-bit Count, then up to
 * 513 16-bit samples. Count drives every loop and the size, but each use caps it at MaxSamples, so
 * serialize, deserialize, serialLength and ToString agree on how many samples follow. FromBytes
 * deserializes into a default instance whose 513-entry Samples array can take the largest capped
 * count.
 */
using System;
using System.Linq;
using System.Text;

public class DmxPacketMessage : IRecordSerializer {

    public const uint MaxSamples = (256 * 2 + 1); // aka 513
    private EnumCodec.TDMXPacketMode _mode;
    private UInt16 _count;
    public EnumCodec.TDMXPacketMode Mode { get { return _mode; } set { _mode = value; } }
    public UInt16 Count { get { return _count; } set { _count = value; } }
    public UInt16[] Samples { get; set; }

    /// <summary>
    /// Allocates the full capacity so deserialize can write any capped count without resizing.
    /// </summary>
    public DmxPacketMessage() { Samples = new UInt16[MaxSamples]; }

    /// <summary>
    /// Samples is kept by reference. It must hold at least min(Count, 513) entries, or serialize
    /// throws IndexOutOfRangeException.
    /// </summary>
    public DmxPacketMessage(EnumCodec.TDMXPacketMode Mode, UInt16 Count, UInt16[] Samples)
    {
        this.Mode = Mode;
        this.Count = Count;
        this.Samples = Samples;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = EnumCodec.WriteTDMXPacketMode(_cgen_dest, _cgen_offset, Mode);
        // Count is written unchanged even above 513, while the loop below emits at most 513
        // samples.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
        for (int _i2 = 0; _i2 < Count && _i2 < MaxSamples; _i2++) {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Samples[_i2]);
        }
        return _cgen_offset;

    }

    public static DmxPacketMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static DmxPacketMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        DmxPacketMessage _cgen_tmp = new DmxPacketMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = EnumCodec.ReadTDMXPacketMode(_cgen_src, _cgen_offset, out _mode);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _count);
        // Reads into the existing Samples array, so an instance built with a shorter array fails
        // once the index passes its length.
        for (int _i2 = 0; _i2 < Count && _i2 < MaxSamples; _i2++) {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out Samples[_i2]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// Example: Count = 4 gives mode size + 2 + 8. Count = 600 is capped to 513 and gives mode size
    /// + 2 + 1026.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += EnumCodec.GetTDMXPacketModeSize(Mode);
                _cgen_tmp += 2;
                _cgen_tmp += ((int)Math.Min(Count, MaxSamples) * 2);
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"PacketMode\": ";
        _cgen_tmp += Mode;
        _cgen_tmp += ", ";
        _cgen_tmp += "\"NumberOfFrequencies\": ";
        _cgen_tmp += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
        _cgen_tmp += ", ";
        _cgen_tmp += "\"AvoidArea\": [";
        String _sep3 = " ";
        // Also bounded by Samples.Length, so printing an instance with a short array does not
        // throw.
        for (int _i3 = 0; _i3 < Count && _i3 < MaxSamples && _i3 < Samples.Length; _i3++) {
            _cgen_tmp += _sep3;
            _cgen_tmp += StringLookup.GetString(23326) + Samples[_i3].ToString(StringLookup.GetString(23325));
            _sep3 = ", ";
        }
        _cgen_tmp += "]";
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
