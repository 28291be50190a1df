/// <summary>
/// Encodes a diagnostic test request as a tagged record: the test name comes first and selects
/// which single argument follows it. serialize, deserialize, serialLength and ToString all switch
/// on TestName with the same cases, so only the field matching the current name is written, read,
/// counted or printed and the rest are ignored. ToBytes sizes its buffer with serialLength before
/// calling serialize, and FromBytesAt builds an instance through the parameterless constructor so
/// the two nested argument objects exist for deserialize to fill in place. A name with no matching
/// case is carried alone, with no argument bytes.
/// </summary>
public class DiagnosticTestCommand : SerializableBase {
	/// <summary>
	/// Tag that decides which of the argument fields below is in use; the others keep whatever
	/// value they had and are not encoded.
	/// </summary>
	private EnumCodec.DiagnosticTestName testName;
	private byte neighborTableArg;
	private byte hopsFromSourceArg;
	private byte nHopArg;
	private byte nHopStep2Arg;
	private byte lqiArg;
	private byte lqiStep2Arg;
	/// <summary>
	/// The only signed argument: it is written with WriteSByte and printed in decimal, unlike the
	/// other byte arguments.
	/// </summary>
	private sbyte rssiArg;
	private byte rssiStep2Arg;
	/// <summary>
	/// Payload for the TwoHopStatsTest case; its type is RouteRecoveryReport, not TwoHopStats, and
	/// its own serialize, deserialize and serialLength supply its bytes.
	/// </summary>
	private RouteRecoveryReport twoHopStatsArg;
	private TwoHopStats twoHopStatsStep2Arg;

	public EnumCodec.DiagnosticTestName TestName { get { return testName; } set { testName = value; } }
	public byte NeighborTableArg { get { return neighborTableArg; } set { neighborTableArg = value; } }
	public byte HopsFromSourceArg { get { return hopsFromSourceArg; } set { hopsFromSourceArg = value; } }
	public byte NHopArg { get { return nHopArg; } set { nHopArg = value; } }
	public byte NHopStep2Arg { get { return nHopStep2Arg; } set { nHopStep2Arg = value; } }
	public byte LqiArg { get { return lqiArg; } set { lqiArg = value; } }
	public byte LqiStep2Arg { get { return lqiStep2Arg; } set { lqiStep2Arg = value; } }
	public sbyte RssiArg { get { return rssiArg; } set { rssiArg = value; } }
	public byte RssiStep2Arg { get { return rssiStep2Arg; } set { rssiStep2Arg = value; } }
	public RouteRecoveryReport TwoHopStatsArg { get { return twoHopStatsArg; } set { twoHopStatsArg = value; } }
	public TwoHopStats TwoHopStatsStep2Arg { get { return twoHopStatsStep2Arg; } set { twoHopStatsStep2Arg = value; } }

	/// <summary>
	/// Creates both nested argument objects so that deserialize, which fills them in place, has a
	/// target whichever test name it reads.
	/// </summary>
	public DiagnosticTestCommand() {
		twoHopStatsArg = new RouteRecoveryReport();
		twoHopStatsStep2Arg = new TwoHopStats();
	}

	/// <summary>
	/// Sets only NeighborTableArg; for the other byte-sized tests the matching property has to be
	/// assigned after construction, since serialize picks the field by TestName. The nested
	/// argument objects are not created here, nor in the constructors below.
	/// </summary>
	public DiagnosticTestCommand(EnumCodec.DiagnosticTestName testName, byte neighborTableArg) {
		this.testName = testName;
		this.neighborTableArg = neighborTableArg;
	}

	public DiagnosticTestCommand(EnumCodec.DiagnosticTestName testName, sbyte rssiArg) {
		this.testName = testName;
		this.rssiArg = rssiArg;
	}

	/// <summary>
	/// Stores the payload for the TwoHopStatsTest case; twoHopStatsStep2Arg is not set, so assign
	/// that property before switching TestName to TwoHopStatsTestStep2.
	/// </summary>
	public DiagnosticTestCommand(EnumCodec.DiagnosticTestName testName, RouteRecoveryReport twoHopStatsArg) {
		this.testName = testName;
		this.twoHopStatsArg = twoHopStatsArg;
	}

	public DiagnosticTestCommand(EnumCodec.DiagnosticTestName testName, TwoHopStats twoHopStatsStep2Arg) {
		this.testName = testName;
		this.twoHopStatsStep2Arg = twoHopStatsStep2Arg;
	}

	/// <summary>
	/// Allocates exactly serialLength bytes and writes from offset 0, so serialLength and serialize
	/// must agree for every test name or the buffer is the wrong size.
	/// </summary>
	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	/// <summary>
	/// Writes the test name through EnumCodec, then the one argument its case selects, and returns
	/// the offset just past the last byte. For example neighborTableUtilization writes the name and
	/// then one byte, while TwoHopStatsTest passes the buffer and current offset to
	/// TwoHopStatsArg.serialize and continues from the offset it returns.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteDiagnosticTestName(_cgen_dest, _cgen_offset, this.TestName);
		// No default case: a name outside these ten produces the name alone, which matches what
		// serialLength counts and what deserialize expects.
		switch (this.TestName) {
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.NeighborTableArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.HopsFromSourceArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.NHopArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.NHopStep2Arg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.LqiArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.LqiStep2Arg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI:
			_cgen_offset = PrimitiveCodec.WriteSByte(_cgen_dest, _cgen_offset, this.RssiArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2:
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.RssiStep2Arg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest:
			_cgen_offset = this.TwoHopStatsArg.serialize(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2:
			_cgen_offset = this.TwoHopStatsStep2Arg.serialize(_cgen_dest, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}

	public static DiagnosticTestCommand FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	/// <summary>
	/// The offset returned by deserialize is dropped; callers that need the position after this
	/// record should call deserialize directly.
	/// </summary>
	public static DiagnosticTestCommand FromBytesAt(byte[] bytes, int offset) {
		DiagnosticTestCommand val = new DiagnosticTestCommand();
		val.deserialize(bytes, offset);
		return val;
	}

	/// <summary>
	/// Reads the name first because it decides which field follows; the argument is then read at
	/// the advanced offset. Nested arguments are filled through their own deserialize, so the
	/// object for the chosen case must already exist, which the parameterless constructor ensures.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadDiagnosticTestName(_cgen_src, _cgen_offset,out this.testName);
		switch (this.TestName) {
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.neighborTableArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.hopsFromSourceArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.nHopArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.nHopStep2Arg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.lqiArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.lqiStep2Arg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI:
			_cgen_offset = PrimitiveCodec.ReadSByte(_cgen_src, _cgen_offset,out this.rssiArg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2:
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.rssiStep2Arg);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest:
			_cgen_offset = this.TwoHopStatsArg.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2:
			_cgen_offset = this.TwoHopStatsStep2Arg.deserialize(_cgen_src, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Mirrors serialize case by case: the name's encoded size plus 1 for each single-byte
	/// argument, or the nested object's own length for the two-hop cases. If
	/// GetDiagnosticTestNameSize returns 1 for LQI, an LQI command totals 2.
	/// </summary>
	public int serialLength() {
		int len = 0;
		len += EnumCodec.GetDiagnosticTestNameSize(this.TestName);
		switch (this.TestName) {
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2:
			len++;
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest:
			len += this.TwoHopStatsArg.serialLength();
			break;
		case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2:
			len += this.TwoHopStatsStep2Arg.serialLength();
			break;
		}
		return len;
	}

  /// <summary>
  /// Nested arguments are appended through their own ToString; TwoHopStats.ToString ends in a
  /// newline, so the step-2 two-hop case puts a line break before the closing brace.
  /// </summary>
  public override string ToString() {
    string result = "{";
    result += "diagnosticTestName: ";
    result += this.TestName.ToString();
    result += ", ";
    result += "testInfo: ";
    // Byte arguments print as 0x plus two lowercase hex digits, e.g. 200 becomes 0xc8.
    switch (this.TestName) {
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization:
      result += "neighborTableUtilizationArgs: ";
      result = result + "0x" + this.NeighborTableArg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource:
      result += "numberOfHopsFromSourceArgs: ";
      result = result + "0x" + this.HopsFromSourceArg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest:
      result += "NHopTestHops: ";
      result = result + "0x" + this.NHopArg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2:
      result += "NHopTestStep2Args: ";
      result = result + "0x" + this.NHopStep2Arg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI:
      result += "LQIThreshold: ";
      result = result + "0x" + this.LqiArg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2:
      result += "LQIStep2Threshold: ";
      result = result + "0x" + this.LqiStep2Arg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI:
      result += "RSSIThreshold: ";
      // Printed in decimal with its sign, so -70 appears as -70 rather than in hex.
      result += this.RssiArg.ToString();
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2:
      result += "RSSIStep2Threshold: ";
      result = result + "0x" + this.RssiStep2Arg.ToString("x2");
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest:
      result += "diagnosticTwoHopStatsTestArgs: ";
      result += this.TwoHopStatsArg.ToString();
      break;
    case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2:
      result += "diagnosticTwoHopStatsTestStep2Args: ";
      result += this.TwoHopStatsStep2Arg.ToString();
      break;
    }
    result += "}\n";
    return result;
  }

}
