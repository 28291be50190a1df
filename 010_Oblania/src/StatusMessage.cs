/*
 * Encodes one status entry as a 16-bit code, an interface descriptor, an opcode enum and a nested
 * status object, in that order. Each part returns the offset after itself, so the four steps
 * chain. The descriptor uses its WriteColumn, ReadColumn and ColumnLength methods, while the
 * status object uses serialize, deserialize and serialLength. serialLength sums the same four
 * parts so ToBytes can allocate an exact buffer.
 */
using System;

using Oblania.Generated;

public class StatusMessage : IRecordSerializer
{
   private UInt16 code_;
   private InterfaceDescriptor address_;
   private EnumCodec.OpcodeType opcode_;
   private OblaniaStatus status_;
   public UInt16 Code { get { return this.code_; } set { this.code_ = value; } }
   public InterfaceDescriptor Address { get { return this.address_; } set { this.address_ = value; } }
   public EnumCodec.OpcodeType Opcode { get { return this.opcode_; } set { this.opcode_ = value; } }
   public OblaniaStatus Status { get { return this.status_; } set { this.status_ = value; } }
   /// <summary>
   /// Only the reference-type parts are allocated here, and Code and Opcode keep their default
   /// values until set or read.
   /// </summary>
   public StatusMessage()
   {
      address_ = new InterfaceDescriptor();
      status_ = new OblaniaStatus();
   }
   /// <summary>
   /// The descriptor and status are stored as given and must be non-null before serialize,
   /// deserialize or serialLength runs.
   /// </summary>
   public StatusMessage(UInt16 code, InterfaceDescriptor address, EnumCodec.OpcodeType opcode, OblaniaStatus status)
   {
      this.code_ = code;
      this.address_ = address;
      this.opcode_ = opcode;
      this.status_ = status;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, (System.UInt16)Code);
      _cgen_offset = Address.WriteColumn(_cgen_dest, _cgen_offset);
      _cgen_offset = EnumCodec.WriteOpcode(_cgen_dest, _cgen_offset, Opcode);
      _cgen_offset = Status.serialize(_cgen_dest, _cgen_offset);
      return _cgen_offset;
   }
   public static StatusMessage FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static StatusMessage FromBytes(byte[] src, int src_offset)
   {
      var item = new StatusMessage();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out code_);
      // The descriptor decodes into the instance held in address_, so FromBytes depends on the
      // default constructor having created it.
      _cgen_offset = Address.ReadColumn(_cgen_src, _cgen_offset);
      _cgen_offset = EnumCodec.ReadOpcode(_cgen_src, _cgen_offset, out opcode_);
      _cgen_offset = Status.deserialize(_cgen_src, _cgen_offset);
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += 2;
      serialLength += Address.ColumnLength();
      // EnumCodec gives the opcode's size for the current Opcode value, so serialLength must be
      // called after Opcode is set.
      serialLength += EnumCodec.GetOpcodeLength(Opcode);
      serialLength += Status.serialLength();
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(20607);
      result += StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23325));
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(20588);
      result += Address.ToString();
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(23612);
      result += Opcode;
      result += StringLookup.GetString(23589);
      result += StringLookup.GetString(22354);
      result += Status.ToString();
      result += StringLookup.GetString(24020);
      return result;
   }
}
