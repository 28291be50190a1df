/*
 * Handles a record of a 32-bit Timestamp followed by two status values, an AC magnitude and a
 * brownout status, each encoded by EnumCodec. serialize and deserialize handle the three fields in
 * the same fixed order, passing the running offset from one call to the next. serialLength adds 4
 * bytes for the timestamp to the sizes EnumCodec reports for the two current values, and ToBytes
 * uses that total to size its buffer.
 */
using System;
using System.Text;

public class PowerStatusMessage : IRecordSerializer {

    private UInt32 _timestamp;
    private EnumCodec.AcMagnitudeStatus _acMagnitude;
    private EnumCodec.BrownoutStatus _brownout;
    public UInt32 Timestamp { get { return _timestamp; } set { _timestamp = value; } }
    public EnumCodec.AcMagnitudeStatus AcMagnitude { get { return _acMagnitude; } set { _acMagnitude = value; } }
    public EnumCodec.BrownoutStatus Brownout { get { return _brownout; } set { _brownout = value; } }
    public PowerStatusMessage() { }

    public PowerStatusMessage(UInt32 Timestamp, EnumCodec.AcMagnitudeStatus AcMagnitude, EnumCodec.BrownoutStatus Brownout)
    {
        this.Timestamp = Timestamp;
        this.AcMagnitude = AcMagnitude;
        this.Brownout = Brownout;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        // The field order Timestamp, AcMagnitude, Brownout must match deserialize. Swapping it
        // misaligns the two statuses.
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timestamp);
        _cgen_offset = EnumCodec.WriteAcMagnitudeStatus(_cgen_dest, _cgen_offset, AcMagnitude);
        _cgen_offset = EnumCodec.WriteBrownoutStatus(_cgen_dest, _cgen_offset, Brownout);
        return _cgen_offset;

    }

    public static PowerStatusMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static PowerStatusMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        PowerStatusMessage _cgen_tmp = new PowerStatusMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        // Each read writes straight into its backing field through an out argument.
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _timestamp);
        _cgen_offset = EnumCodec.ReadAcMagnitudeStatus(_cgen_src, _cgen_offset, out _acMagnitude);
        _cgen_offset = EnumCodec.ReadBrownoutStatus(_cgen_src, _cgen_offset, out _brownout);
        return _cgen_offset;
    }

    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += 4;
            _cgen_tmp += EnumCodec.GetAcMagnitudeStatusSize(AcMagnitude);
            _cgen_tmp += EnumCodec.GetBrownoutStatusSize(Brownout);
        return _cgen_tmp;
    }

    /// <summary>
    /// Timestamp is formatted with its own format id 23549, while the two statuses are appended by
    /// string concatenation.
    /// </summary>
    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"TemperatureVal\": ";
        _cgen_tmp += StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
        _cgen_tmp += ", ";
        _cgen_tmp += "\"AcMagStatus\": ";
        _cgen_tmp += AcMagnitude;
        _cgen_tmp += ", ";
        _cgen_tmp += "\"BrStatus\": ";
        _cgen_tmp += Brownout;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
