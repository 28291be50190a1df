using System;

/// <summary>
/// The wire form is status, a 16-bit code, a length byte, then that many data bytes, capped at
/// MaxDataLength. A length of 40 still puts only 32 data bytes on the wire while the length byte
/// stays 40.
/// </summary>
public class OtpRecord : IRecordSerializer {
    // Maximum length of array in units
    // Max length of array is 32 units
    public const uint MaxDataLength = 32;    

    // length of field in bits
    private EnumCodec.OtpMtpStatus status; // 8

    // length of field in bits
    private ushort code; // 16

    // Length of field in bits
    private byte length; // 8

    // Variable length array
    // Length of array is in Length field units
    // Array length cannot exceed 32 elements
    private byte[] data;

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

    public byte[] Data { 
      get {
           return data;
      }
      set {
           data = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public OtpRecord() {
      // The default constructor preallocates the full 32 bytes because deserialize writes into
      // this array in place and never resizes it.
      data = new byte[MaxDataLength];
    }

    public OtpRecord(
      EnumCodec.OtpMtpStatus status
      , ushort code
      , byte length
      , byte[] data) {
      this.status = status;
      this.code = code;
      this.length = length;
      // The array is stored by reference and not checked, so serialize needs at least min(length,
      // 32) entries in it.
      this.data = data;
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

      // Both bounds are needed: Length decides how many bytes are present and MaxDataLength keeps
      // the index inside the 32-byte buffer.
      for (int i = 0; i < this.Length && i < MaxDataLength; ++i) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
      }

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static OtpRecord FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static OtpRecord FromBytes(byte[] src, int offset) {
        OtpRecord ret = new OtpRecord();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.status); 
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.code);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.length);

      // On read, a length above 32 consumes only 32 data bytes, so the returned offset matches
      // serialLength and not the stored length.
      for (int i = 0; i < this.Length && i < MaxDataLength; ++i) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
      }

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        tlen += EnumCodec.GetOtpMtpStatusLength(this.Status); 
        tlen += 2; 
        tlen += 1; 
        // Matches the loop bound in serialize, for example length 5 gives status length + 2 + 1 +
        // 5.
        tlen += (int)System.Math.Min(this.Length, MaxDataLength);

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

      ret += ", ";
      ret += "\"" + "Data" + "\": [";
      String datasep = "";
      // This loop is bounded by Length and by MaxDataLength, like serialize.
      for (int i = 0; i < Length && i < MaxDataLength; ++i) {
        ret += datasep;
        ret += "\"" + Data[i].ToString("d") + "\"";
        datasep = ", ";
      }
      ret += "]";
      ret += "}";
      return ret;
    }
}
