/*
 * Reports a write status together with a 16-bit IRAM address and a one-byte remaining length, laid
 * out in that order. EnumCodec encodes the status, the address takes two bytes and the length one,
 * so serialLength is the status size plus 3. serialize and deserialize must visit the three fields
 * in the same order. FromBytesAt builds an empty record and fills it through deserialize.
 */
using System;
public class WriteStatusRecord: SerializableBase
{
    private EnumCodec.OtpMtpStatus writeStatus;
    private  ushort idataAddress;
    private  byte dataLength;
    /*
     * Brief: Tracks the state of the chip
     */
    public EnumCodec.OtpMtpStatus WriteStatus {
        get { return writeStatus;}
        set { writeStatus = value;}
    }

    /*
     * Brief: IRAM address where the CMT filesystem image is currently programmed
     * Range: 0-0x3FFF
     */
    public ushort IdataAddress {
        get { return idataAddress;}
        set { idataAddress = value;}
    }

    /*
     * Brief: Byte length of all data that still needs to be received in order to write the filesystem to MTP
     */
    public byte DataLength {
        get { return dataLength;}
        set { dataLength = value;}
    }

   public WriteStatusRecord()
   {
   }

    public WriteStatusRecord(EnumCodec.OtpMtpStatus writeStatus, ushort idataAddress, byte dataLength)
    {
        this.writeStatus = writeStatus;
        this.idataAddress = idataAddress;
        this.dataLength = dataLength;
    }

    public byte[] ToBytes() {
        var _cgen_varray_bytes = new byte[this.serialLength()];
        this.serialize(_cgen_varray_bytes, 0);
        return _cgen_varray_bytes;
    }

    public Int32 serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest,_cgen_offset,this.WriteStatus);
        // IdataAddress is written as stored; the 0-0x3FFF range is not enforced here, so values
        // above it round-trip unchanged.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest,_cgen_offset,this.IdataAddress);
        // DataLength is a single byte, so it can express at most 255 remaining bytes.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest,_cgen_offset,this.DataLength);
        return _cgen_offset;
    }

    public static WriteStatusRecord FromBytes(byte[] bytes) {
        return WriteStatusRecord.FromBytesAt(bytes, 0);
    }

    public static WriteStatusRecord FromBytesAt(byte[] bytes, int offset) {
        WriteStatusRecord result = new WriteStatusRecord();
        result.deserialize(bytes, offset);
        return result;
    }

    public Int32 deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.writeStatus);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.idataAddress);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dataLength);
        return _cgen_offset;
    }

   public Int32 serialLength() {
        Int32 _cgen_bit_offset = 0;
        
        // Example: if the status encodes as 1 byte, the record is 1 + 2 + 1 = 4 bytes.
        _cgen_bit_offset = _cgen_bit_offset + EnumCodec.SizeOfOtpMtpStatus(WriteStatus);
        _cgen_bit_offset = _cgen_bit_offset + 2;
        _cgen_bit_offset = _cgen_bit_offset + 1;
        
        return _cgen_bit_offset;    }

   public override string ToString()
   {
       string _cgen_result_ = "{";

        _cgen_result_ = _cgen_result_ + "write_status: ";
        // The status appears in its own string form, while the address prints as four hex digits
        // and the length as two, such as 0x1000 and 0x20.
        _cgen_result_ = _cgen_result_ + WriteStatus;
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "idata_address: ";
        _cgen_result_ = _cgen_result_ + "0x" + IdataAddress.ToString("x4");
        _cgen_result_ = _cgen_result_ + ", ";

        _cgen_result_ = _cgen_result_ + "data_length: ";
        _cgen_result_ = _cgen_result_ + "0x" + DataLength.ToString("x2");


       _cgen_result_ = _cgen_result_ + "}\n";
       return _cgen_result_;
   }
}
