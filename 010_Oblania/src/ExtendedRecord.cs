using System;

/// <summary>
/// The wire form is level, width and depth, then depth sample bytes capped at MaxSamples. Depth is
/// 16 bits, so it can claim far more samples than the 32 the record holds.
/// </summary>
public class ExtendedRecord : IRecordSerializer {
    // Maximum length of array in units
    // Max length of array is 32 units
    public const uint MaxSamples = 32;    

    // Length of field in bits
    private byte level; // 8

    // Length of field in bits
    private ushort width; // 16

    // Length of field in bits
    private ushort depth; // 16

    // Variable length array
    // Length of array is in Depth field units
    // Array length cannot exceed 32 elements
    private byte[] samples;

    // ------------------------- Accessors -----------------------------

    public byte Level { 
      get {
           return level;
      }
      set {
           level = value;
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

    public ushort Depth { 
      get {
           return depth;
      }
      set {
           depth = value;
      }
    }           

    public byte[] Samples { 
      get {
           return samples;
      }
      set {
           samples = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public ExtendedRecord() {
      // The samples are preallocated at full capacity because deserialize fills this array in
      // place.
      samples = new byte[MaxSamples];
    }

    public ExtendedRecord(
      byte level
      , ushort width
      , ushort depth
      , byte[] samples) {
      this.level = level;
      this.width = width;
      this.depth = depth;
      this.samples = samples;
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
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Level);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Width);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Depth);

      // Depth doubles as the sample count, so changing Depth also changes how many sample bytes
      // are written.
      for (int i = 0; i < this.Depth && i < MaxSamples; ++i) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Samples[i]);
      }

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static ExtendedRecord FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static ExtendedRecord FromBytes(byte[] src, int offset) {
        ExtendedRecord ret = new ExtendedRecord();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.level);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.width);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.depth);

      // At most 32 samples are consumed whatever Depth says. For example Depth 100 reads 5 + 32 =
      // 37 bytes.
      for (int i = 0; i < this.Depth && i < MaxSamples; ++i) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.samples[i]);
      }

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        tlen += 1; // level
        tlen += 2; // width
        tlen += 2; // depth
        // With depth 10 this gives 1 + 2 + 2 + 10 = 15 bytes.
        tlen += (int)System.Math.Min(this.Depth, MaxSamples);

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      ret += "\"" + "Level" + "\": " + "\"" + Level.ToString("x") + "\"";

      ret += ", ";
      ret += "\"" + "Width" + "\": " + "\"" + Width.ToString("d") + "\"";

      ret += ", ";
      ret += "\"" + "Depth" + "\": " + "\"" + Depth.ToString("d") + "\"";

      ret += ", ";
      ret += "\"" + "Samples" + "\": [";
      String samplessep = "";
      // This loop is bounded by both Depth and MaxSamples, like serialize.
      for (int i = 0; i < Depth && i < MaxSamples; ++i) {
        ret += samplessep;
        ret += "\"" + Samples[i].ToString("d") + "\"";
        samplessep = ", ";
      }
      ret += "]";
      ret += "}";
      return ret;
    }
}
