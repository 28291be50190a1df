/*
 * Describes one installed device entry and converts it to and from a flat byte layout. The layout
 * is a 4-byte position, then the Mac and Version sub-records, then a 10-byte serial number, then
 * the hardware-version sub-record, each sub-record using its own methods. Serialize and
 * Deserialize walk the fields in this order and pass the offset from one call to the next.
 * SerialLength adds up the same pieces, so ToBytes can allocate an exact buffer. LinearBlock and
 * LinearList embed instances and call the uppercase methods directly.
 */
using System;
public class DeviceIdentity : IRecordSerializer
{
    public const uint SerialNumberLength = 10u;
    private uint position;
    private DeviceAddress mac;
    private DeviceInfo3 version;
    private byte[] serialNumber;
    private DeviceHardwareVersion k3150Version;
    /*
     * Brief: Token position equals (token type) * TOKEN_PROGRAM_LENGTH_BYTES + base position
     */
    public uint Position {
        get { return position;}
        set { position = value;}
    }

    /*
     * Brief: 9 byte MAC ID
     */
    public DeviceAddress Mac {
        get { return mac;}
        set { mac = value;}
    }

    /*
     * Brief: Data version info
     */
    public DeviceInfo3 Version {
        get { return version;}
        set { version = value;}
    }

    /*
     * Brief: 10-bytes serial number
     */
    public byte[] SerialNumber {
        get { return serialNumber;}
        set { serialNumber = value;}
    }

    /*
     * Brief: Bit fields as defined in the product specification para. 7.4
     */
    public DeviceHardwareVersion K3150Version {
        get { return k3150Version;}
        set { k3150Version = value;}
    }

   public DeviceIdentity()
   {
      // Every sub-object and the 10-byte serial array are created up front, because Deserialize
      // reads into them in place rather than creating new ones.
      this.mac =  new DeviceAddress();
      this.version =  new DeviceInfo3();
      this.serialNumber =  new byte[SerialNumberLength];
      this.k3150Version =  new DeviceHardwareVersion();
   }

    public DeviceIdentity(uint position, DeviceAddress mac, DeviceInfo3 version, byte[] serialNumber, DeviceHardwareVersion k3150Version)
    {
        this.position = position;
        this.mac = mac;
        this.version = version;
        this.serialNumber = serialNumber;
        this.k3150Version = k3150Version;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.SerialLength()];
        this.Serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    /// <summary>
    /// The field order here must match Deserialize and the sum in SerialLength; moving one field
    /// without the others misaligns every field after it.
    /// </summary>
    public Int32 Serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Position goes first as 4 bytes, and Deserialize reads it back from the same spot.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest,_cgen_offset,this.Position);
        _cgen_offset = this.Mac.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = this.Version.WriteTo(_cgen_dest, _cgen_offset);
        for (var i=0; i<10; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.SerialNumber[i]);
        }
        _cgen_offset = this.K3150Version.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static DeviceIdentity FromBytes(byte[] bytes) {
        return DeviceIdentity.FromBytesAt(bytes, 0);
    }

    public static DeviceIdentity FromBytesAt(byte[] bytes, int offset) {
        DeviceIdentity result = new DeviceIdentity();
        result.Deserialize(bytes, offset);
        return result;
    }

    public Int32 Deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.position);
        // Mac and Version decode into the objects already held, so their earlier contents are
        // overwritten rather than replaced by new objects.
        _cgen_offset = this.Mac.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = this.Version.ReadFrom(_cgen_src, _cgen_offset);
        for (var i=0; i<10; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.serialNumber[i]);
        }
        _cgen_offset = this.K3150Version.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

   public Int32 SerialLength() {
        Int32 _cgen_bit_offset = 0;
        
        // Example: if Mac, Version and K3150Version report 9, 4 and 2 bytes, the total is 4 + 9 +
        // 4 + 10 + 2 = 29.
        _cgen_bit_offset = _cgen_bit_offset + 4;
        _cgen_bit_offset = _cgen_bit_offset + this.Mac.GetSerializedSize();
        _cgen_bit_offset = _cgen_bit_offset + this.Version.GetSerializedSize();
        _cgen_bit_offset = _cgen_bit_offset + 10;
        _cgen_bit_offset = _cgen_bit_offset + this.K3150Version.GetSize();
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "position: ";
        // Position prints as eight hex digits, so 5 becomes 0x00000005.
        _cgen_result_ = _cgen_result_ + "0x" + Position.ToString("x8");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "mac: ";
        // Mac, Version and K3150Version appear through their own ToString results.
        _cgen_result_ = _cgen_result_ + Mac;
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "version: ";
        _cgen_result_ = _cgen_result_ + Version;
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "serial_number: ";
        var _cgen_prefix = "[";
        for (var i=0; i<10; i++) {
            _cgen_result_ = _cgen_result_ + _cgen_prefix;
            _cgen_result_ = _cgen_result_ + "0x" + SerialNumber[i].ToString("x2");
            _cgen_prefix  = ", ";
        }
        _cgen_result_ = _cgen_result_ + "]";
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "k3150_version: ";
        _cgen_result_ = _cgen_result_ + K3150Version;


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }

    // IRecordSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int serialize(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int serialLength() { return SerialLength(); }
    public int deserialize(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
