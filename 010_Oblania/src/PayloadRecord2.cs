/*
 * Wraps one HardwareInfo value so it can be handled like the other records, forwarding writing,
 * reading and sizing to its WriteTo, ReadFrom and GetSize.
 */
using System;
using System.Text;



public class PayloadRecord2 : IRecordSerializer
{
  private HardwareInfo _payload;

  public HardwareInfo Payload
  {
    get { return _payload; }
    set { _payload = value; }
  }

  /// <summary>
  /// Creates the payload up front because deserialize reads into the existing Payload through
  /// ReadFrom rather than creating one.
  /// </summary>
  public PayloadRecord2()
  {
    _payload = new HardwareInfo();
  }

  public PayloadRecord2(HardwareInfo payload)
  {
    _payload = payload;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// No framing is added, so the record's bytes are exactly the payload's bytes.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = this.Payload.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }

  public static PayloadRecord2 FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static PayloadRecord2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    PayloadRecord2 _cgen_var = new PayloadRecord2();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = this.Payload.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }

  /// <summary>
  /// The length is taken entirely from the payload, so ToBytes relies on GetSize matching what
  /// WriteTo writes.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += this.Payload.GetSize();
    return _cgen_byte_count;
  }

  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(23471);
    _cgen_str += this.Payload.ToString();
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
