/*
 * Holds an emergency state and a 32-bit timeout and moves them to and from a byte buffer in a
 * fixed order: the state through EnumCodec, then the timeout through BigEndianCodec. serialize and
 * deserialize each pass the offset through both steps and return the position just past the
 * record, so several records can be packed back to back in one buffer.
 */
using System;
using System.Text;



public class EmergencyStateRecord : IRecordSerializer, SerializableBase
{
  private EnumCodec.TEmergencyState _state;
  private uint _timeout;

  public EnumCodec.TEmergencyState State
  {
    get { return _state; }
    set { _state = value; }
  }

  public uint Timeout
  {
    get { return _timeout; }
    set { _timeout = value; }
  }

  public EmergencyStateRecord()
  {
  }

  public EmergencyStateRecord(EnumCodec.TEmergencyState state, uint timeout)
  {
    _state = state;
    _timeout = timeout;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// The field order here must match deserialize and serialLength; swapping the two writes would
  /// make existing byte streams decode into the wrong fields.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteEmergencyState(_cgen_dest, _cgen_offset, this.State);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Timeout);
    return _cgen_offset;
  }

  public static EmergencyStateRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static EmergencyStateRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    EmergencyStateRecord _cgen_var = new EmergencyStateRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadEmergencyState(_cgen_src, _cgen_offset, out this._state);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._timeout);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: if SizeOfEmergencyState returns 1, the record takes 1 + 4 = 5 bytes, and ToBytes
  /// allocates exactly 5.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += EnumCodec.SizeOfEmergencyState(this.State);
    _cgen_byte_count += 4; //uint
    return _cgen_byte_count;
  }

  /// <summary>
  /// Builds the text from StringLookup fragments chosen by numeric id, and formats the timeout with
  /// a format string that is also looked up.
  /// </summary>
  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(20185);
    _cgen_str += this.State.ToString();
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(22051);
    _cgen_str += StringLookup.GetString(23326) + this.Timeout.ToString(StringLookup.GetString(23549));
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
