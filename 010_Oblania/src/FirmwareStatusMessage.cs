/*
 * Handles a record carrying one firmware status value, encoded and decoded entirely by EnumCodec.
 * Firmware and Status read and write the same field. serialize and deserialize work at a
 * caller-given offset and return the offset past the value. ToBytes and FromBytes wrap them for
 * whole buffers.
 */
using System;

public class FirmwareStatusMessage : IRecordSerializer {

    private EnumCodec.TK3150FWStatus _firmware;
    public EnumCodec.TK3150FWStatus Firmware { get { return _firmware; } set { _firmware = value; } }
    // The status (an alias of Firmware).
    public EnumCodec.TK3150FWStatus Status { get { return _firmware; } set { _firmware = value; } }

    public FirmwareStatusMessage() { }

    public FirmwareStatusMessage(EnumCodec.TK3150FWStatus Firmware)
    {
        this.Firmware = Firmware;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = EnumCodec.WriteTK3150FWStatus(_cgen_dest, _cgen_offset, Firmware);
        return _cgen_offset;

    }

    public static FirmwareStatusMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    /// <summary>
    /// deserialize fills _firmware directly through an out argument, so neither property setter
    /// runs during parsing.
    /// </summary>
    public static FirmwareStatusMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        FirmwareStatusMessage _cgen_tmp = new FirmwareStatusMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = EnumCodec.ReadTK3150FWStatus(_cgen_src, _cgen_offset, out _firmware);
        return _cgen_offset;
    }

    /// <summary>
    /// The length is whatever EnumCodec reports for the current value, so ToBytes sizes its buffer
    /// for that value.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

            _cgen_tmp += EnumCodec.GetTK3150FWStatusSize(Firmware);
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"fwStatus\": ";
        _cgen_tmp += Firmware;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
