/*
 * Bundles a CommandLocator with an error count and an error-threshold byte, in that wire order.
 * serialize and deserialize pass the running offset from the locator's own methods on to the two
 * byte fields. serialLength adds two to the locator's length, so ToByteArray allocates exactly
 * what serialize fills.
 */
using System;

public class ProgressReport : SerializableBase {
  private CommandLocator progress;
  private byte errorCount;
  private byte errorThresholdReached;
  public CommandLocator Progress {
    get {
      return progress;
    } set {
      progress = value;
    }
  }
  public byte ErrorCount {
    get {
      return errorCount;
    } set {
      errorCount = value;
    }
  }
  public byte ErrorThresholdReached {
    get {
      return errorThresholdReached;
    } set {
      errorThresholdReached = value;
    }
  }
  /// <summary>
  /// The locator is created here because deserialize fills Progress in place. The three-argument
  /// constructor instead keeps whatever locator it is given, and all the byte methods and ToString
  /// call into it.
  /// </summary>
  public ProgressReport() {
    this.progress = new CommandLocator();
  }
  public ProgressReport(CommandLocator progress, byte errorCount, byte errorThresholdReached) {
    this.progress = progress;
    this.errorCount = errorCount;
    this.errorThresholdReached = errorThresholdReached;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = Progress.serialize(_cgen_dest, _cgen_offset);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ErrorCount);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ErrorThresholdReached);
    return _cgen_offset;
  }
  public static ProgressReport FromBytes(byte[] bytes) {
    return ProgressReport.FromBytesAt(bytes, 0);
  }
  public static ProgressReport FromBytesAt(byte[] bytes, int offset) {
    ProgressReport _cgen_obj = new ProgressReport();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = Progress.deserialize(_cgen_src, _cgen_offset);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out errorCount);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out errorThresholdReached);
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count += Progress.serialLength();
    // With a locator of L bytes the total is L + 2, with ErrorCount at offset L and
    // ErrorThresholdReached at L + 1; a 4-byte locator gives 6.
    _cgen_count++;
    _cgen_count++;
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    // The label printed here is progressInfo, not progress.
    _cgen_string += "progressInfo: ";
    _cgen_string += Progress.ToString();
    _cgen_string += ", ";
    _cgen_string += "errorCount: ";
    _cgen_string += "0x" + ErrorCount.ToString("x2");
    _cgen_string += ", ";
    _cgen_string += "errorThresholdReached: ";
    _cgen_string += "0x" + ErrorThresholdReached.ToString("x2");
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
