using System;

/// <summary>
/// This has the same header layout as OtpRecord but no data bytes follow. Length is carried as a
/// plain value and controls nothing here.
/// </summary>
public class StatusRecord2 : IRecordSerializer {
    // length of field in bits
    private EnumCodec.OtpMtpStatus status; // 8

    // length of field in bits
    private ushort code; // 16

    // Length of field in bits
    private byte length; // 8

    // ------------------------- Accessors -----------------------------

    public EnumCodec.OtpMtpStatus Status { 
      get {
           return status;
      }
      set {
           status = value;
      }
    }           

    public ushort Code { 
      get {
           return code;
      }
      set {
           code = value;
      }
    }           

    public byte Length { 
      get {
           return length;
      }
      set {
           length = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public StatusRecord2() {
    }

    public StatusRecord2(
      EnumCodec.OtpMtpStatus status
      , ushort code
      , byte length) {
      this.status = status;
      this.code = code;
      this.length = length;
    }

    // ----------------------- Serialization support --------------------------

    // Convenience method that returns an array that exactly holds the serialized data.
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        this.serialize(ret, 0);
        return ret;
    }

    // Method to serialize this data into a pre-allocated array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.Status); 
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Code);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Length);

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static StatusRecord2 FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static StatusRecord2 FromBytes(byte[] src, int offset) {
        StatusRecord2 ret = new StatusRecord2();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.status); 
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.code);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.length);

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        // The status width comes from EnumCodec rather than a constant, so the total depends on
        // that codec.
        tlen += EnumCodec.GetOtpMtpStatusLength(this.Status); 
        tlen += 2; // code
        tlen += 1; // length

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      ret += "\"" + "Status" + "\": " + "\"" + Status + "\"";

      ret += ", ";
      ret += "\"" + "Code" + "\": " + "\"" + Code.ToString("d") + "\"";

      ret += ", ";
      ret += "\"" + "Length" + "\": " + "\"" + Length.ToString("d") + "\"";

      ret += "}";
      return ret;
    }
}
