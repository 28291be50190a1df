using System;

/// <summary>
/// The layout is a header byte, exactly 8 payload bytes and a checksum byte, 10 bytes in all. The
/// checksum is carried as given and is neither computed nor verified here.
/// </summary>
public class BufferRecord : IRecordSerializer {
    // Fixed length of array in units
    public const uint PayloadLength = 8;    

    // Length of field in bits
    private byte header; // 8

    private byte[] payload;

    // Length of field in bits
    private byte checksum; // 8

    // ------------------------- Accessors -----------------------------

    public byte Header { 
      get {
           return header;
      }
      set {
           header = value;
      }
    }           

    public byte[] Payload { 
      get {
           return payload;
      }
      set {
           payload = value;
      }
    }           

    public byte Checksum { 
      get {
           return checksum;
      }
      set {
           checksum = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public BufferRecord() {
      payload = new byte[8];
    }

    public BufferRecord(
      byte header
      , byte[] payload
      , byte checksum) {
      this.header = header;
      // The payload is stored by reference and must hold at least 8 bytes for serialize and
      // ToString.
      this.payload = payload;
      this.checksum = checksum;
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
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Header);
      for (int i = 0; i < 8; ++i) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Payload[i]);
      }
      // The checksum is always the last byte, at offset + 9.
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Checksum);

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static BufferRecord FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static BufferRecord FromBytes(byte[] src, int offset) {
        BufferRecord ret = new BufferRecord();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.header);
      for (int i = 0; i < 8 ; ++i) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.payload[i]);
      }
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.checksum);

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        tlen += 1; // header
        tlen += 8;
        tlen += 1; // checksum

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      // Header and checksum print in hex while payload bytes print in decimal.
      ret += "\"" + "Header" + "\": " + "\"" + Header.ToString("x") + "\"";

      ret += ", ";
      ret += "\"" + "Payload" + "\": [";
      String payloadsep = "";
      for (int i = 0; i < 8; ++ i) {
        ret += payloadsep;
        ret += "\"" + Payload[i].ToString("d") + "\"";
        payloadsep = ", ";
      }
      ret += "]";

      ret += ", ";
      ret += "\"" + "Checksum" + "\": " + "\"" + Checksum.ToString("x") + "\"";

      ret += "}";
      return ret;
    }
}
