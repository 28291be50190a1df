using System;

/// <summary>
/// Encodes eight raw value bytes followed by the gain state in EnumCodec's encoding. The element
/// count is FixedLength; the size below adds it as the literal 8.
/// </summary>
public class GainRecord : IRecordSerializer {
    // Fixed length of array in units
    public const uint FixedLength = 8;    

    private byte[] values;

    private EnumCodec.TColortuneGainState gain; // TColortuneGainState

    // ------------------------- Accessors -----------------------------

    public byte[] Values { 
      get {
           return values;
      }
      set {
           values = value;
      }
    }           

    public EnumCodec.TColortuneGainState Gain { 
      get {
           return gain;
      }
      set {
           gain = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public GainRecord() {
      values = new byte[FixedLength];
    }

    public GainRecord(
      byte[] values
      , EnumCodec.TColortuneGainState gain) {
      // The array is stored by reference, so serialize and ToString need at least 8 entries in it.
      this.values = values;
      this.gain = gain;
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
      for (int i = 0; i < FixedLength; ++i) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.values[i]);
      }
      _cgen_offset = EnumCodec.WriteColortuneGainState(_cgen_dest,
        _cgen_offset,
        this.gain);

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static GainRecord FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static GainRecord FromBytes(byte[] src, int offset) {
        GainRecord ret = new GainRecord();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      // Reads into the existing values array, so a constructor-supplied array with fewer than 8
      // elements cannot be read into.
      for (int i = 0; i < FixedLength ; ++i) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.values[i]);
      }
      _cgen_offset = EnumCodec.ReadColortuneGainState(_cgen_src, _cgen_offset, out this.gain);

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        tlen += 8;
        // The total is 8 plus the gain width reported by EnumCodec for the current Gain.
        tlen += EnumCodec.GetColortuneGainStateLength(this.Gain); // Gain

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      ret += "\"" + "Values" + "\": [";
      String valuessep = "";
      for (int i = 0; i < FixedLength; ++ i) {
        ret += valuessep;
        ret += "\"" + Values[i].ToString("d") + "\"";
        valuessep = ", ";
      }
      ret += "]";

      ret += ", ";
      ret += "\"" + "Gain" + "\": " + "\"" + Gain + "\"";

      ret += "}";
      return ret;
    }
}
