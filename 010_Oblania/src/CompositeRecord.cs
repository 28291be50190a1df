/*
 * Packs a record of a 32-bit id, three nested objects and a 10-byte digest into a byte array, and
 * reads it back. WriteTo and ReadFrom walk the fields in the same order and pass the running
 * offset from one field to the next. The nested objects write and read themselves through their
 * own WriteTo and ReadFrom. ComputeLength adds up the same fields so that ToBytes can allocate an
 * array of exactly the right size.
 */
using System;

public class CompositeRecord {
    // Fixed length of array in units
    public const uint ItemCount = 10;    

    // length of field in bits
    private uint id; // 32

    private MacAddress info;

    private DeviceEntry2 details;

    /// <summary>
    /// Exactly 10 bytes are written and read, which matches ItemCount, so this array must hold at
    /// least 10 elements.
    /// </summary>
    private byte[] digest;

    private HardwareInfo trailer;

    // ------------------------- Accessors -----------------------------

    public uint Id { 
      get {
           return id;
      }
      set {
           id = value;
      }
    }           

    public MacAddress Info { 
      get {
           return info;
      }
      set {
           info = value;
      }
    }           

    public DeviceEntry2 Details { 
      get {
           return details;
      }
      set {
           details = value;
      }
    }           

    public byte[] Digest { 
      get {
           return digest;
      }
      set {
           digest = value;
      }
    }           

    public HardwareInfo Trailer { 
      get {
           return trailer;
      }
      set {
           trailer = value;
      }
    }           

    // ---------------------- Constructors -------------------------

    public CompositeRecord() {
      info = new MacAddress();
      details = new DeviceEntry2();
      // The nested objects and the digest array are created here so that ReadFrom can fill them in
      // place.
      digest = new byte[10];
      trailer = new HardwareInfo();
    }

    /// <summary>
    /// Keeps the given references as they are, so later changes the caller makes to these objects
    /// or to the array show up in this record.
    /// </summary>
    public CompositeRecord(
      uint id
      , MacAddress info
      , DeviceEntry2 details
      , byte[] digest
      , HardwareInfo trailer) {
      this.id = id;
      this.info = info;
      this.details = details;
      this.digest = digest;
      this.trailer = trailer;
    }

    // ----------------------- Serialization support --------------------------

    // Convenience method that returns an array that exactly holds the serialized data.
    public byte[] ToBytes() {
        // For example, if each nested object reported 6 bytes, this would allocate 4 + 6 + 6 + 10
        // + 6 = 32 bytes.
        byte[] ret = new byte[ComputeLength()];
        this.WriteTo(ret, 0);
        return ret;
    }

    // Method to serialize this data into a pre-allocated array.
    public int WriteTo(byte[] dest, int offset) {
      // Fields must be written in the same order that ReadFrom reads them, or the bytes will not
      // decode to the same values.
      offset = BigEndianCodec.WriteUInt32(dest, offset, this.Id);
      offset = this.Info.WriteTo(dest, offset);
      offset = this.Details.WriteTo(dest, offset);
      for (int i = 0; i < 10; ++i) {
        offset = BigEndianCodec.WriteByte(dest, offset, this.Digest[i]);
      }
      offset = this.Trailer.WriteTo(dest, offset);

      return offset;
    }

    // Deserialize one of these from a byte array.
    public static CompositeRecord FromBytes(byte[] src) {
        return FromBytes(src, 0);
    }

    // Deserialize one of these from a byte array.
    public static CompositeRecord FromBytes(byte[] src, int offset) {
        CompositeRecord ret = new CompositeRecord();
        // ReadFrom overwrites the objects made by the default constructor, and the end offset it
        // returns is discarded here.
        ret.ReadFrom(src, offset);
        return ret;
    }

    // Method to deserialize this data from a byte array.
    public int ReadFrom(byte[] src, int offset) {
      offset = BigEndianCodec.ReadUInt32(src, offset, out this.id);
      offset = this.Info.ReadFrom(src, offset);
      offset = this.Details.ReadFrom(src, offset);
      for (int i = 0; i < 10 ; ++i) {
        offset = BigEndianCodec.ReadByte(src, offset, out this.digest[i]);
      }
      offset = this.Trailer.ReadFrom(src, offset);

      return offset;
    }

    // Method to find the length of data for one of these serialized.
    public int ComputeLength() {
        int tlen = 0;

        tlen += 4; // id
        // This sum must cover the same fields as WriteTo, or ToBytes would allocate an array of
        // the wrong size.
        tlen += this.Info.GetSize();
        tlen += this.Details.GetSize();
        tlen += 10;
        tlen += this.Trailer.GetSize();

        return tlen;
    }

    // --------------- String representation support --------------------

    public override string ToString() {
      String ret = "{";

      ret += "\"" + "Id" + "\": " + "\"" + Id.ToString("d") + "\"";

      ret += ", ";
      // Nested objects are inserted through their own ToString, without the quotes that surround
      // Id.
      ret += "\"" + "Info" + "\": " + "" + Info + "";

      ret += ", ";
      ret += "\"" + "Details" + "\": " + "" + Details + "";

      ret += ", ";
      ret += "\"" + "Digest" + "\": [";
      String digestsep = "";
      for (int i = 0; i < 10; ++ i) {
        ret += digestsep;
        ret += "\"" + Digest[i].ToString("d") + "\"";
        digestsep = ", ";
      }
      ret += "]";

      ret += ", ";
      ret += "\"" + "Trailer" + "\": " + "" + Trailer + "";

      ret += "}";
      return ret;
    }
}
