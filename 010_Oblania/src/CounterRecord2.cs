using System;

/// <summary>
/// A single unsigned 32-bit counter, always 4 bytes big-endian. For example 258 encodes as 00 00 01
/// 02.
/// </summary>
public class CounterRecord2 : IRecordSerializer {
    // Length of field in bits
    private uint counter; // 32

    // ------------------------- Accessors -----------------------------

    public uint Counter { 
      get {
           return counter;
      }
      set {
           counter = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public CounterRecord2() {
    }

    public CounterRecord2(
      uint counter) {
      this.counter = counter;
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
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Counter);

      return _cgen_offset;
    }

    // Deserialize one of these from a byte array.
    public static CounterRecord2 FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static CounterRecord2 FromBytes(byte[] src, int offset) {
        CounterRecord2 ret = new CounterRecord2();
        ret.deserialize(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
      // Reads 4 bytes starting at the offset and returns offset + 4.
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.counter);

      return _cgen_offset;
    }

    // Method to find the length of data for one of these serialized.
    public int serialLength() {
        int tlen = 0;

        tlen += 4; // counter

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      ret += "\"" + "Counter" + "\": " + "\"" + Counter.ToString("d") + "\"";

      ret += "}";
      return ret;
    }
}
