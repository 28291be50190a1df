using System;

/// <summary>
/// Encodes as 5 bytes in field order: mode, then width and height as big-endian 16-bit values. For
/// example mode 1, width 320, height 240 gives 01 01 40 00 F0.
/// </summary>
public class ConfigRecord : IRecordSerializer {
    // Length of field in bits
    private byte mode; // 8

    // Length of field in bits
    private ushort width; // 16

    // Length of field in bits
    private ushort height; // 16

    // ------------------------- Accessors -----------------------------

    public byte Mode { 
      get {
           return mode;
      }
      set {
           mode = value;
      }
    }           

    public ushort Width { 
      get {
           return width;
      }
      set {
           width = value;
      }
    }           

    public ushort Height { 
      get {
           return height;
      }
      set {
           height = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public ConfigRecord() {
    }

    public ConfigRecord(
      byte mode
      , ushort width
      , ushort height) {
      this.mode = mode;
      this.width = width;
      this.height = height;
    }

    // ----------------------- Serialization support --------------------------

    // Convenience method that returns an array that exactly holds the serialized data.
    public byte[] ToBytes() {
        // The buffer is sized by serialLength, so serialize must write exactly that many bytes or
        // the array will be short or have unused bytes at the end.
        byte[] ret = new byte[serialLength()];
        this.serialize(ret, 0);
        return ret;
    }

    // Method to serialize this data into a pre-allocated array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Mode);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Width);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Height);

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static ConfigRecord FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static ConfigRecord FromBytes(byte[] src, int offset) {
        ConfigRecord ret = new ConfigRecord();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      // Fields are read in the same order serialize writes them; reordering either side alone
      // misreads every later field.
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.mode);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.width);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.height);

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        tlen += 1; // mode
        tlen += 2; // width
        tlen += 2; // height

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      // Mode prints in lowercase hex without a prefix, so 10 shows as "a", while width and height
      // print in decimal.
      ret += "\"" + "Mode" + "\": " + "\"" + Mode.ToString("x") + "\"";

      ret += ", ";
      ret += "\"" + "Width" + "\": " + "\"" + Width.ToString("d") + "\"";

      ret += ", ";
      ret += "\"" + "Height" + "\": " + "\"" + Height.ToString("d") + "\"";

      ret += "}";
      return ret;
    }
}
