/*
 * Pairs a fade-time command with a 32-bit timeout and converts the pair to and from bytes, the
 * command first through EnumCodec and then the timeout through BigEndianCodec. serialLength,
 * serialize and deserialize walk the same two fields in the same order, and ToBytes relies on that
 * agreement to size its buffer exactly.
 */
using System;
using System.Text;



public class FadeTimeCommandRecord : IRecordSerializer
{
  private EnumCodec.TShowFadeTimeCmd _command;
  private uint _timeout;

  public EnumCodec.TShowFadeTimeCmd Command
  {
    get { return _command; }
    set { _command = value; }
  }

  public uint Timeout
  {
    get { return _timeout; }
    set { _timeout = value; }
  }

  public FadeTimeCommandRecord()
  {
  }

  public FadeTimeCommandRecord(EnumCodec.TShowFadeTimeCmd command, uint timeout)
  {
    _command = command;
    _timeout = timeout;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// The offset moves forward after each write, so the timeout lands directly after however many
  /// bytes the command encoding used.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteTShowFadeTimeCmd(_cgen_dest, _cgen_offset, this.Command);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Timeout);
    return _cgen_offset;
  }

  public static FadeTimeCommandRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static FadeTimeCommandRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    FadeTimeCommandRecord _cgen_var = new FadeTimeCommandRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  /// <summary>
  /// Command and timeout are replaced in place; the returned offset marks where the next data in
  /// the source begins.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadTShowFadeTimeCmd(_cgen_src, _cgen_offset, out this._command);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._timeout);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: with GetTShowFadeTimeCmdSize returning 1, the record is 1 + 4 = 5 bytes long.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += EnumCodec.GetTShowFadeTimeCmdSize(this.Command);
    _cgen_byte_count += 4; //uint
    return _cgen_byte_count;
  }

  /// <summary>
  /// The command is shown through its enum ToString, and the timeout through a looked-up format
  /// string.
  /// </summary>
  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(20347);
    _cgen_str += this.Command.ToString();
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20321);
    _cgen_str += StringLookup.GetString(23326) + this.Timeout.ToString(StringLookup.GetString(23549));
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
