/*
 * Carries an EEmergencyState value and a 32-bit timeout, written and read in that order through
 * EnumCodec and BigEndianCodec. The layout has the same two-step shape as EmergencyStateRecord,
 * but the state has the EEmergencyState type, so the EnumCodec overloads for that type decide how
 * it is stored.
 */
using System;
using System.Text;



public class EmergencyStatusRecord : IRecordSerializer
{
  private EnumCodec.EEmergencyState _state;
  private uint _timeout;

  public EnumCodec.EEmergencyState State
  {
    get { return _state; }
    set { _state = value; }
  }

  public uint Timeout
  {
    get { return _timeout; }
    set { _timeout = value; }
  }

  public EmergencyStatusRecord()
  {
  }

  public EmergencyStatusRecord(EnumCodec.EEmergencyState state, uint timeout)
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
  /// Returns the offset past the timeout; a caller packing several records passes this value as the
  /// start of the next one.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteEmergencyState(_cgen_dest, _cgen_offset, this.State);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Timeout);
    return _cgen_offset;
  }

  public static EmergencyStatusRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static EmergencyStatusRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    EmergencyStatusRecord _cgen_var = new EmergencyStatusRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  /// <summary>
  /// Reads the fields in the same order serialize wrote them and overwrites both in place through
  /// out parameters.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadEmergencyState(_cgen_src, _cgen_offset, out this._state);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._timeout);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: if GetEmergencyStateSize returns 2, serialLength gives 2 + 4 = 6.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += EnumCodec.GetEmergencyStateSize(this.State);
    _cgen_byte_count += 4; //uint
    return _cgen_byte_count;
  }

  /// <summary>
  /// The label fragments come from StringLookup by id; the timeout is prefixed and formatted with
  /// looked-up strings, the same way EmergencyStateRecord does it.
  /// </summary>
  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(21758);
    _cgen_str += this.State.ToString();
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20134);
    _cgen_str += StringLookup.GetString(23326) + this.Timeout.ToString(StringLookup.GetString(23549));
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
