/*
 * Fixed-layout records that turn their fields into bytes and back, all following one pattern.
 * serialize writes the fields in declaration order from a given offset and returns the offset just
 * past what it wrote. deserialize reads the same fields in the same order, and serialLength adds
 * up their sizes so ToByteArray can allocate an exact buffer before writing. FromBytes and
 * FromBytesAt build an instance with the parameterless constructor and then fill it, so that
 * constructor has to allocate every nested object and array that deserialize writes into.
 * ThresholdTable, ThresholdBank and ThresholdBankSet nest into a 720-byte block, and PayloadFrame2
 * carries a length-driven payload capped at 32 bytes.
 */
using System; using System.Linq; using System.Collections.Generic; using System.Reflection;

/// <summary>
/// Holds a status enum followed by a 16-bit Counter; the enum's encoding and width come from
/// EnumCodec, not from this class.
/// </summary>
public class StatusRecord : IRecordSerializer
{

  private EnumCodec.OtpMtpStatus otp_state;
  private ushort trimdac_val;

  public EnumCodec.OtpMtpStatus Status
  {
    get
    {
      return otp_state;
    }

    set
    {
      otp_state = value;
    }
  }

  public ushort Counter
  {
    get
    {
      return trimdac_val;
    }

    set
    {
      trimdac_val = value;
    }
  }

  public StatusRecord()
  {
  }

  public StatusRecord(EnumCodec.OtpMtpStatus otp_state_in, ushort trimdac_val_in)
  {
    otp_state = otp_state_in;
    trimdac_val = trimdac_val_in;
  }

  /// <summary>
  /// Sizes the buffer with serialLength before writing, so the array is exactly what serialize
  /// fills; the end offset is not needed because writing starts at 0 and uses the whole buffer. If
  /// EnumCodec reports n bytes for Status, the array is n + 2 bytes.
  /// </summary>
  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  /// <summary>
  /// Status is written first and Counter after it, and deserialize reads in exactly this order;
  /// changing the order on one side only shifts every later byte. Each helper returns the offset
  /// after its bytes, and that offset feeds the next call.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, Status);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Counter);
      return _cgen_offset;
  }

  public static StatusRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  /// <summary>
  /// Returns only the object and drops the end offset that deserialize produces; a caller parsing
  /// records back to back needs to call deserialize on an instance to learn where the next record
  /// starts.
  /// </summary>
  public static StatusRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      StatusRecord result = new StatusRecord();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  /// <summary>
  /// Reads straight into the backing fields through out parameters, so reading into an existing
  /// instance replaces its values in place.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out otp_state);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out trimdac_val);
      return _cgen_offset;
  }

  /// <summary>
  /// The status size is computed from the Status value currently held; the added 2 is the Counter's
  /// ushort.
  /// </summary>
  public int serialLength()
  {
    int len = 0;
    len += EnumCodec.GetOtpMtpStatusLength(Status);
    len += 2;
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "otp_state: ";
      printString += otp_state.ToString();
      printString += ", ";

      printString += "len_: ";
      // Counter is printed as four hex digits, so 300 shows as 0x012C.
      printString += "0x" + this.trimdac_val.ToString("X4");

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Wraps a single StatusRecord5 body and hands every byte operation to it, so its byte form is
/// exactly the body's.
/// </summary>
public class ItemRecord : IRecordSerializer
{

  private StatusRecord5 tstat_;

  public StatusRecord5 Body
  {
    get
    {
      return tstat_;
    }

    set
    {
      tstat_ = value;
    }
  }

  /// <summary>
  /// Allocates the body up front because FromBytesAt deserializes into whatever Body holds rather
  /// than creating one.
  /// </summary>
  public ItemRecord()
  {
    tstat_ = new StatusRecord5();
  }

  public ItemRecord(StatusRecord5 tstat_in)
  {
    tstat_ = tstat_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = Body.WriteTo(_cgen_dest, _cgen_offset);
      return _cgen_offset;
  }

  public static ItemRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static ItemRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      ItemRecord result = new ItemRecord();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = Body.ReadFrom(_cgen_src, _cgen_offset);
      return _cgen_offset;
  }

  /// <summary>
  /// The size comes entirely from Body.GetSize, so ToByteArray's buffer matches what the body
  /// reports for its current contents.
  /// </summary>
  public int serialLength()
  {
    int len = 0;
    len += Body.GetSize();
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "tstat_: ";
      printString += tstat_.ToString();

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// A 9-byte record: Major at offset 0, Minor at 1, Revision at 2, Timestamp in bytes 3 to 6 and
/// Flag in bytes 7 and 8, matching the sizes in serialLength.
/// </summary>
public class MeasurementRecord : IRecordSerializer
{

  private byte hwtype;
  private byte cfatype;
  private byte bodytype;
  private uint deviceid;
  private ushort inputvoltage;

  public byte Major
  {
    get
    {
      return hwtype;
    }

    set
    {
      hwtype = value;
    }
  }

  public byte Minor
  {
    get
    {
      return cfatype;
    }

    set
    {
      cfatype = value;
    }
  }

  public byte Revision
  {
    get
    {
      return bodytype;
    }

    set
    {
      bodytype = value;
    }
  }

  public uint Timestamp
  {
    get
    {
      return deviceid;
    }

    set
    {
      deviceid = value;
    }
  }

  public ushort Flag
  {
    get
    {
      return inputvoltage;
    }

    set
    {
      inputvoltage = value;
    }
  }

  public MeasurementRecord()
  {
  }

  public MeasurementRecord(byte hwtype_in, byte cfatype_in, byte bodytype_in, uint deviceid_in, ushort inputvoltage_in)
  {
    hwtype = hwtype_in;
    cfatype = cfatype_in;
    bodytype = bodytype_in;
    deviceid = deviceid_in;
    inputvoltage = inputvoltage_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  /// <summary>
  /// The field order here, in deserialize and in serialLength has to stay the same; adding a field
  /// means changing all three, or every later field lands at the wrong offset.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Major);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Minor);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Revision);
      _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timestamp);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Flag);
      return _cgen_offset;
  }

  public static MeasurementRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static MeasurementRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      MeasurementRecord result = new MeasurementRecord();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out hwtype);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out cfatype);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out bodytype);
      _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out deviceid);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out inputvoltage);
      return _cgen_offset;
  }

  /// <summary>
  /// Each term is one field's width in serialize order: three single bytes, a 4-byte uint and a
  /// 2-byte ushort, 9 in total whatever values are held.
  /// </summary>
  public int serialLength()
  {
    int len = 0;
    len += 1;
    len += 1;
    len += 1;
    len += 4;
    len += 2;
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "hwtype: ";
      printString += "0x" + this.hwtype.ToString("X2");
      printString += ", ";

      printString += "cfatype: ";
      printString += "0x" + this.cfatype.ToString("X2");
      printString += ", ";

      printString += "bodytype: ";
      printString += "0x" + this.bodytype.ToString("X2");
      printString += ", ";

      printString += "deviceid: ";
      // Each format width follows the field's type, so a Timestamp of 1 prints as 0x00000001.
      printString += "0x" + this.deviceid.ToString("X8");
      printString += ", ";

      printString += "inputvoltage: ";
      printString += "0x" + this.inputvoltage.ToString("X4");

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// One code byte followed by a ShortArrayPair whose encoding and size come from that type.
/// </summary>
public class CommandRecord : IRecordSerializer
{

  private byte code_;
  private ShortArrayPair detail_;

  public byte Code
  {
    get
    {
      return code_;
    }

    set
    {
      code_ = value;
    }
  }

  public ShortArrayPair Detail
  {
    get
    {
      return detail_;
    }

    set
    {
      detail_ = value;
    }
  }

  /// <summary>
  /// Detail is created here because deserialize reads into the existing Detail instead of replacing
  /// it; the code byte starts at 0.
  /// </summary>
  public CommandRecord()
  {
    detail_ = new ShortArrayPair();
  }

  public CommandRecord(byte code_in, ShortArrayPair detail_in)
  {
    code_ = code_in;
    detail_ = detail_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Code);
      _cgen_offset = Detail.WriteTo(_cgen_dest, _cgen_offset);
      return _cgen_offset;
  }

  public static CommandRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static CommandRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      CommandRecord result = new CommandRecord();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out code_);
      _cgen_offset = Detail.ReadFrom(_cgen_src, _cgen_offset);
      return _cgen_offset;
  }

  /// <summary>
  /// One byte for the code plus whatever Detail.GetSize reports for its current contents.
  /// </summary>
  public int serialLength()
  {
    int len = 0;
    len += 1;
    len += Detail.GetSize();
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "code: ";
      printString += "0x" + this.code_.ToString("X2");
      printString += ", ";

      printString += "detail: ";
      printString += detail_.ToString();

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Exactly ChannelCount 16-bit values with no length prefix, so serialLength always reports 10
/// bytes.
/// </summary>
public class ThresholdTable : IRecordSerializer
{

  public const uint ChannelCount = 5;
  private ushort[] C1_C2_;

  public ushort[] Values
  {
    get
    {
      return C1_C2_;
    }

    set
    {
      C1_C2_ = value;
    }
  }

  public ThresholdTable()
  {
    C1_C2_ = new ushort[ChannelCount];
  }

  /// <summary>
  /// Stores the given array itself, not a copy. serialize and deserialize index positions 0 to 4,
  /// so an array shorter than ChannelCount throws IndexOutOfRangeException there, and entries past
  /// index 4 are never written.
  /// </summary>
  public ThresholdTable(ushort[] C1_C2_in)
  {
    C1_C2_ = C1_C2_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      // Loops over the constant count rather than Values.Length, so the number of values written
      // stays fixed whatever array was assigned.
      for(int _cgen_idx = 0; _cgen_idx < ChannelCount; _cgen_idx++)
      {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Values[_cgen_idx]);
      }
      return _cgen_offset;
  }

  public static ThresholdTable FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static ThresholdTable FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      ThresholdTable result = new ThresholdTable();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      for(int _cgen_idx = 0; _cgen_idx < ChannelCount; _cgen_idx++)
      {
        // Each value is read straight into the existing array element through out, so an array
        // reference taken earlier from Values sees the new contents.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out C1_C2_[_cgen_idx]);
      }
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    // This is ChannelCount times 2 bytes written out as a literal; if ChannelCount changes, this
    // has to follow, or ToByteArray allocates the wrong size.
    len += 10;
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "C1_C2_: {";
      String tempString = "";
      // tempString is empty before the first element and ", " after it, so separators fall only
      // between values, as in {0x0001, 0x0002, 0x0003, 0x0004, 0x0005}.
      for (int i = 0; i < ChannelCount; ++i)
      {
        printString += tempString;
        printString += "0x" + this.C1_C2_[i].ToString("X4");
        tempString = ", ";
      }
      printString += "}";

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Eighteen ThresholdTable entries laid back to back with no count or separator, 18 × 10 = 180
/// bytes in all.
/// </summary>
public class ThresholdBank : IRecordSerializer
{

  public const uint TableCount = 18;
  private ThresholdTable[] row_group_;

  public ThresholdTable[] Tables
  {
    get
    {
      return row_group_;
    }

    set
    {
      row_group_ = value;
    }
  }

  /// <summary>
  /// Fills every slot with a fresh table; deserialize calls into each element, and a null slot
  /// would throw NullReferenceException there.
  /// </summary>
  public ThresholdBank()
  {
    row_group_ = new ThresholdTable[TableCount];
    for(int _cgen_idx = 0; _cgen_idx < Tables.Length; _cgen_idx++)
    {
      Tables[_cgen_idx] = new ThresholdTable();
    }
  }

  /// <summary>
  /// Uses the given array as is; the loops below always touch TableCount entries, so the array
  /// needs at least 18 non-null tables.
  /// </summary>
  public ThresholdBank(ThresholdTable[] row_group_in)
  {
    row_group_ = row_group_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      // Each table's returned offset becomes the start of the next, so table i begins 10 × i bytes
      // after the starting offset.
      for(int _cgen_idx = 0; _cgen_idx < TableCount; _cgen_idx++)
      {
        _cgen_offset = Tables[_cgen_idx].serialize(_cgen_dest, _cgen_offset);
      }
      return _cgen_offset;
  }

  public static ThresholdBank FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static ThresholdBank FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      ThresholdBank result = new ThresholdBank();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      for(int _cgen_idx = 0; _cgen_idx < TableCount; _cgen_idx++)
      {
        _cgen_offset = row_group_[_cgen_idx].deserialize(_cgen_src, _cgen_offset);
      }
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    // Adds up each table's own length rather than multiplying by a constant, which gives 180 with
    // the default tables.
    for(int _cgen_idx = 0; _cgen_idx < TableCount; _cgen_idx++)
    {
        len += row_group_[_cgen_idx].serialLength();
    }
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "row_group_: {";
      String tempString = "";
      for (int i = 0; i < TableCount; ++i)
      {
        printString += tempString;
        printString += this.row_group_[i].ToString();
        tempString = ", ";
      }
      printString += "}";

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Four ThresholdBank blocks in sequence, 4 × 180 = 720 bytes, with bank b starting 180 × b bytes
/// after the given offset.
/// </summary>
public class ThresholdBankSet : IRecordSerializer
{

  public const uint BankCount = 4;
  private ThresholdBank[] group_;

  public ThresholdBank[] Banks
  {
    get
    {
      return group_;
    }

    set
    {
      group_ = value;
    }
  }

  /// <summary>
  /// Builds the full tree of 4 banks, each holding 18 tables of 5 values, so FromBytesAt has every
  /// element ready to fill.
  /// </summary>
  public ThresholdBankSet()
  {
    group_ = new ThresholdBank[BankCount];
    for(int _cgen_idx = 0; _cgen_idx < Banks.Length; _cgen_idx++)
    {
      Banks[_cgen_idx] = new ThresholdBank();
    }
  }

  public ThresholdBankSet(ThresholdBank[] group_in)
  {
    group_ = group_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      for(int _cgen_idx = 0; _cgen_idx < BankCount; _cgen_idx++)
      {
        _cgen_offset = Banks[_cgen_idx].serialize(_cgen_dest, _cgen_offset);
      }
      return _cgen_offset;
  }

  public static ThresholdBankSet FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static ThresholdBankSet FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      ThresholdBankSet result = new ThresholdBankSet();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      for(int _cgen_idx = 0; _cgen_idx < BankCount; _cgen_idx++)
      {
        // Each bank reads its 180 bytes in turn and passes on the offset for the next, so the
        // value returned is the start offset plus 720.
        _cgen_offset = group_[_cgen_idx].deserialize(_cgen_src, _cgen_offset);
      }
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    for(int _cgen_idx = 0; _cgen_idx < BankCount; _cgen_idx++)
    {
        len += group_[_cgen_idx].serialLength();
    }
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "group_: {";
      String tempString = "";
      for (int i = 0; i < BankCount; ++i)
      {
        printString += tempString;
        printString += this.group_[i].ToString();
        tempString = ", ";
      }
      printString += "}";

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Holds one TCalType value whose byte form and size come from EnumCodec.
/// </summary>
public class CalibrationRecord : IRecordSerializer
{

  private EnumCodec.TCalType calview_;

  public EnumCodec.TCalType CalType
  {
    get
    {
      return calview_;
    }

    set
    {
      calview_ = value;
    }
  }

  public CalibrationRecord()
  {
  }

  public CalibrationRecord(EnumCodec.TCalType calview_in)
  {
    calview_ = calview_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = EnumCodec.WriteCalType(_cgen_dest, _cgen_offset, CalType);
      return _cgen_offset;
  }

  public static CalibrationRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static CalibrationRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      CalibrationRecord result = new CalibrationRecord();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = EnumCodec.ReadCalType(_cgen_src, _cgen_offset, out calview_);
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    // The size is computed from the CalType currently held, so ToByteArray sizes its buffer from
    // that value.
    len += EnumCodec.SizeOfCalType(CalType);
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "calview_: ";
      printString += calview_.ToString();

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Same shape as CalibrationRecord, but for a DmxOptions value, with encoding and size taken from
/// EnumCodec.
/// </summary>
public class DmxOptionsRecord : IRecordSerializer
{

  private EnumCodec.DmxOptions dmxopts_;

  public EnumCodec.DmxOptions Options
  {
    get
    {
      return dmxopts_;
    }

    set
    {
      dmxopts_ = value;
    }
  }

  public DmxOptionsRecord()
  {
  }

  public DmxOptionsRecord(EnumCodec.DmxOptions dmxopts_in)
  {
    dmxopts_ = dmxopts_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = EnumCodec.WriteDmxOptions(_cgen_dest, _cgen_offset, Options);
      return _cgen_offset;
  }

  public static DmxOptionsRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static DmxOptionsRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      DmxOptionsRecord result = new DmxOptionsRecord();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = EnumCodec.ReadDmxOptions(_cgen_src, _cgen_offset, out dmxopts_);
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    len += EnumCodec.SizeOfDmxOptions(Options);
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "dmxopts_: ";
      printString += dmxopts_.ToString();

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// A header made of a Kind byte, a 16-bit Identifier and a 16-bit Length, followed by up to
/// MaxPayloadLength payload bytes; with Length 3 the frame is 5 + 3 = 8 bytes.
/// </summary>
public class PayloadFrame2 : IRecordSerializer
{

  public const uint MaxPayloadLength = 32;
  private byte kind_;
  private ushort identifier_;
  private ushort length_;
  private byte[] payload_;

  public byte Kind
  {
    get
    {
      return kind_;
    }

    set
    {
      kind_ = value;
    }
  }

  public ushort Identifier
  {
    get
    {
      return identifier_;
    }

    set
    {
      identifier_ = value;
    }
  }

  public ushort Length
  {
    get
    {
      return length_;
    }

    set
    {
      length_ = value;
    }
  }

  public byte[] Payload
  {
    get
    {
      return payload_;
    }

    set
    {
      payload_ = value;
    }
  }

  public PayloadFrame2()
  {
    // Allocates the full 32-byte payload so deserialize can fill up to the cap without resizing.
    payload_ = new byte[MaxPayloadLength];
  }

  /// <summary>
  /// Length and payload are taken independently: serialize reads Payload at indexes below
  /// min(Length, 32), so the array must be at least that long or an IndexOutOfRangeException
  /// follows.
  /// </summary>
  public PayloadFrame2(byte kind_in, ushort identifier_in, ushort length_in, byte[] payload_in)
  {
    kind_ = kind_in;
    identifier_ = identifier_in;
    length_ = length_in;
    payload_ = payload_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Kind);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Identifier);
      // The stored Length is written as it is even when it exceeds 32, and only the payload bytes
      // are capped; with Length 40 the header says 40 while 32 bytes follow.
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Length);
      // Both bounds are needed: Length sets how many bytes belong to the frame, and the cap keeps
      // the index inside the 32 bytes the default payload holds.
      for(int _cgen_idx = 0; (_cgen_idx < Length) && (_cgen_idx < MaxPayloadLength); _cgen_idx++)
      {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Payload[_cgen_idx]);
      }
      return _cgen_offset;
  }

  public static PayloadFrame2 FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static PayloadFrame2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      PayloadFrame2 result = new PayloadFrame2();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out kind_);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out identifier_);
      // length_ has to be read before the loop because it decides how many payload bytes follow.
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out length_);
      // A received length over 32 stops reading after 32 bytes, and the returned offset points
      // there even though the header gave a larger number.
      for(int _cgen_idx = 0; (_cgen_idx < length_) && (_cgen_idx < MaxPayloadLength); _cgen_idx++)
      {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out payload_[_cgen_idx]);
      }
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    len += 1;
    len += 2;
    len += 2;
    // Matches the two loops: 5 header bytes plus min(Length, 32), so Length 40 gives 37 and Length
    // 0 gives 5.
    len += (int)Math.Min((uint)length_, MaxPayloadLength);
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "padlen_: ";
      printString += "0x" + this.kind_.ToString("X2");
      printString += ", ";

      printString += "len_: ";
      printString += "0x" + this.identifier_.ToString("X4");
      printString += ", ";

      printString += "tag_array_: ";
      printString += "0x" + this.length_.ToString("X4");
      printString += ", ";

      printString += "address_: {";
      String tempString = "";
      // Prints only the payload bytes that serialize would send, not the whole array.
      for (int i = 0; (i < length_) && (i < MaxPayloadLength); ++i)
      {
        printString += tempString;
        printString += "0x" + this.payload_[i].ToString("X2");
        tempString = ", ";
      }
      printString += "}";

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Four raw tag bytes followed by a WordQuad, which encodes itself.
/// </summary>
public class TaggedRecord2 : IRecordSerializer
{

  public const uint TagLength = 4;
  private byte[] tag_;
  private WordQuad nested_;

  public byte[] Tag
  {
    get
    {
      return tag_;
    }

    set
    {
      tag_ = value;
    }
  }

  public WordQuad Nested
  {
    get
    {
      return nested_;
    }

    set
    {
      nested_ = value;
    }
  }

  public TaggedRecord2()
  {
    // tag_ gets its fixed 4 bytes and nested_ an instance, both needed because deserialize writes
    // into them in place.
    tag_ = new byte[TagLength];
    nested_ = new WordQuad();
  }

  public TaggedRecord2(byte[] tag_in, WordQuad nested_in)
  {
    tag_ = tag_in;
    nested_ = nested_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      // Writes exactly TagLength bytes from Tag; bytes past index 3 are ignored, and an array
      // shorter than 4 throws IndexOutOfRangeException.
      for(int _cgen_idx = 0; _cgen_idx < TagLength; _cgen_idx++)
      {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Tag[_cgen_idx]);
      }
      _cgen_offset = Nested.serialize(_cgen_dest, _cgen_offset);
      return _cgen_offset;
  }

  public static TaggedRecord2 FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static TaggedRecord2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      TaggedRecord2 result = new TaggedRecord2();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      for(int _cgen_idx = 0; _cgen_idx < TagLength; _cgen_idx++)
      {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out tag_[_cgen_idx]);
      }
      _cgen_offset = Nested.deserialize(_cgen_src, _cgen_offset);
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    // This 4 is TagLength written out, so the two have to change together.
    len += 4;
    len += Nested.serialLength();
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "tag: {";
      String tempString = "";
      for (int i = 0; i < TagLength; ++i)
      {
        printString += tempString;
        printString += "0x" + this.tag_[i].ToString("X2");
        tempString = ", ";
      }
      printString += "}";
      printString += ", ";

      printString += "serial_: ";
      printString += nested_.ToString();

      printString += "}\n";

      return printString;
  }

}

/// <summary>
/// Adds no bytes of its own: every operation passes to the WordQuad, so its encoding is identical
/// to that WordQuad's.
/// </summary>
public class WrappedRecord3 : IRecordSerializer
{

  private WordQuad serial_;

  public WordQuad Nested
  {
    get
    {
      return serial_;
    }

    set
    {
      serial_ = value;
    }
  }

  public WrappedRecord3()
  {
    // Creates the WordQuad that deserialize will read into, since FromBytesAt relies on this
    // constructor.
    serial_ = new WordQuad();
  }

  public WrappedRecord3(WordQuad serial_in)
  {
    serial_ = serial_in;
  }

  public byte[] ToByteArray()
  {
      byte[] _cgen_bytes = new byte[serialLength()];
      serialize(_cgen_bytes, 0);
      return _cgen_bytes;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
      _cgen_offset = Nested.serialize(_cgen_dest, _cgen_offset);
      return _cgen_offset;
  }

  public static WrappedRecord3 FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static WrappedRecord3 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
      WrappedRecord3 result = new WrappedRecord3();
      result.deserialize(_cgen_src, _cgen_offset);
      return result;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
      _cgen_offset = Nested.deserialize(_cgen_src, _cgen_offset);
      return _cgen_offset;
  }

  public int serialLength()
  {
    int len = 0;
    len += Nested.serialLength();
    return len;
  }

  /* Standard ToString() Override */
  public override String ToString()
  {
      String printString = "{";

      printString += "serial_: ";
      printString += serial_.ToString();

      printString += "}\n";

      return printString;
  }

}
