/*
 * Describes one channel configuration whose encoding mixes fixed fields with three variable parts,
 * and the type of each variable part depends on an earlier field. serialize writes ValidEntry, the
 * fixture type, four ChannelFixtureUsage entries, direction, interface type and FixtureId, then
 * the action payload, direction attributes and interface attributes. deserialize reads in the same
 * order and uses FixtureType, Direction and InterfaceType to choose which concrete class to create
 * for each variable part. serialLength mirrors serialize so that ToBytes can size its buffer
 * exactly, and the As getters give typed views of the variable parts through runtime casts.
 */
using System;
using System.Linq;

public class FixtureChannel : SerializableBase {
	// Member length definitions
	public const UInt32 ChannelCount = 4;

	// Set/Get Request/Response member field accessors
	private Byte kValidEntry_member;
	/// <summary>
	/// Read before the action payload in deserialize, because its value selects which payload class
	/// is created.
	/// </summary>
	private EnumCodec.TAIOFixture kFixtureType_member;

	// Start of array member declaration
	private ChannelFixtureUsage [] kChannelList_member;

	// End of array member declaration
	private EnumCodec.TAIOChannelDirection kDirection_member;

	private EnumCodec.TAIOChannelInterface kInterfaceType_member;

	private byte kFixtureID_member;
	/// <summary>
	/// Holds whichever message class the FixtureType switch in deserialize created. It stays null
	/// after the parameterless constructor until deserialize or the setter fills it, and serialize,
	/// serialLength and ToString all need it to be set.
	/// </summary>
	private SerializableBase vACTION_MESSAGE_PAYLOAD_member;

	/// <summary>
	/// Set by deserialize from Direction: ReservedInfo for input and ChannelInfo for output.
	/// </summary>
	private IPacketCodec vDIRECTION_ATTRIBUTES_member;

	/// <summary>
	/// Set by deserialize from InterfaceType: SpareBlock for the ballast, console and 024V
	/// interfaces, ThresholdSettings for both contact closure interfaces, and MomentaryOutput for
	/// momentary output.
	/// </summary>
	private IBlockCodec vINTERFACE_ATTRIBUTES_member;

	public Byte ValidEntry {
		get {
			return kValidEntry_member;
		}

		set {
			kValidEntry_member = value;
		}
	}

	public EnumCodec.TAIOFixture FixtureType {
		get {
			return kFixtureType_member;
		}

		set {
			kFixtureType_member = value;
		}
	}

	public ChannelFixtureUsage [] Channels {
		get {
			return kChannelList_member;
		}

		set {
			kChannelList_member = value;
		}
	}

	public EnumCodec.TAIOChannelDirection Direction {
		get {
			return kDirection_member;
		}

		set {
			kDirection_member = value;
		}
	}

	public EnumCodec.TAIOChannelInterface InterfaceType {
		get {
			return kInterfaceType_member;
		}

		set {
			kInterfaceType_member = value;
		}
	}

	public byte FixtureId {
		get {
			return kFixtureID_member;
		}

		set {
			kFixtureID_member = value;
		}
	}

	public SerializableBase ActionPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member;
		}

		set {
			vACTION_MESSAGE_PAYLOAD_member = value;
		}
	}

	/// <summary>
	/// Each of these views is a plain as cast on the runtime type and does not check FixtureType.
	/// Every ExecutedNumbers getter below therefore returns the same object, and each getter
	/// returns null when the payload is unset or belongs to another class.
	/// </summary>
	public ExecutedNumbers AsNoneFixturePayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsIntensityPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsRgbPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsRgbiPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsRgbwPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsCctPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsCctiPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsCctDuvPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	/// <summary>
	/// Non-null only when deserialize saw the binaryDigit fixture type, or when a
	/// BinaryDigitMessage was assigned through ActionPayload.
	/// </summary>
	public BinaryDigitMessage AsBinaryDigitPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as BinaryDigitMessage;
		}
	}

	public ResetTimerMessage AsResetTimerPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ResetTimerMessage;
		}
	}

	public ScaledIntensityMessage AsScaledValuePayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ScaledIntensityMessage;
		}
	}

	public ExecutedNumbers AsMasterIntensityPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsXyiVibrancyPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsCctDuvIVibrancyPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsCctIVibrancyPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsCctVibrancyPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsIVibrancyPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public ExecutedNumbers AsVibrancyPayload {
		get {
			return vACTION_MESSAGE_PAYLOAD_member as ExecutedNumbers;
		}
	}

	public IPacketCodec DirectionAttributes {
		get {
			return vDIRECTION_ATTRIBUTES_member;
		}

		set {
			vDIRECTION_ATTRIBUTES_member = value;
		}
	}

	/// <summary>
	/// Returns null unless the direction attributes are a ReservedInfo, which deserialize creates
	/// for the input direction.
	/// </summary>
	public ReservedInfo AsInputDirectionAttributes {
		get {
			return vDIRECTION_ATTRIBUTES_member as ReservedInfo;
		}
	}

	public ChannelInfo AsOutputDirectionAttributes {
		get {
			return vDIRECTION_ATTRIBUTES_member as ChannelInfo;
		}
	}

	public IBlockCodec InterfaceAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member;
		}

		set {
			vINTERFACE_ATTRIBUTES_member = value;
		}
	}

	/// <summary>
	/// All three SpareBlock views return the same object, and none of them looks at InterfaceType.
	/// </summary>
	public SpareBlock AsBallastInterfaceAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member as SpareBlock;
		}
	}

	public SpareBlock AsConsoleInterfaceAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member as SpareBlock;
		}
	}

	public SpareBlock AsVoltage024InterfaceAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member as SpareBlock;
		}
	}

	public ThresholdSettings AsContactClosureAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member as ThresholdSettings;
		}
	}

	public ThresholdSettings AsContactClosure020VAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member as ThresholdSettings;
		}
	}

	public MomentaryOutput AsMomentaryOutputAttributes {
		get {
			return vINTERFACE_ATTRIBUTES_member as MomentaryOutput;
		}
	}



	// Constructor

	public FixtureChannel() {
		// The default constructor fills only the channel list; the three variable parts stay null
		// until deserialize or their setters provide them.
		kChannelList_member = new ChannelFixtureUsage [ChannelCount];

		{
			// Each slot needs a live object because deserialize reads into the existing entries
			// instead of replacing them.
			for (int ii = 0; ii < Channels.Length; ii++) {
				Channels[ii] = new ChannelFixtureUsage();
			}
		}
	}

	// Constructor with arguments

	public FixtureChannel(Byte kValidEntry_arg, EnumCodec.TAIOFixture kFixtureType_arg, ChannelFixtureUsage[] kChannelList_arg, EnumCodec.TAIOChannelDirection kDirection_arg, EnumCodec.TAIOChannelInterface kInterfaceType_arg, byte kFixtureID_arg, SerializableBase kACTION_MESSAGE_PAYLOAD_arg, IPacketCodec kDIRECTION_ATTRIBUTES_arg, IBlockCodec kINTERFACE_ATTRIBUTES_arg) {
		kValidEntry_member = kValidEntry_arg;
		kFixtureType_member = kFixtureType_arg;
		// The array is stored as passed. serialize, serialLength, deserialize and ToString index
		// it from 0 to ChannelCount - 1, so it needs at least four non-null entries.
		kChannelList_member = kChannelList_arg;
		kDirection_member = kDirection_arg;
		kInterfaceType_member = kInterfaceType_arg;
		kFixtureID_member = kFixtureID_arg;
		vACTION_MESSAGE_PAYLOAD_member = kACTION_MESSAGE_PAYLOAD_arg;
		vDIRECTION_ATTRIBUTES_member = kDIRECTION_ATTRIBUTES_arg;
		vINTERFACE_ATTRIBUTES_member = kINTERFACE_ATTRIBUTES_arg;
	}

	public Byte[] ToBytes() {
		// The buffer size comes from serialLength, so that method and serialize must stay in step
		// field by field.
		Byte[] _bytes = new Byte[serialLength()];
		serialize(_bytes, 0);
		return _bytes;
	}

	public Int32 serialize(Byte[] _cgen_dest, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ValidEntry);
		_cgen_offset = EnumCodec.WriteAioFixture(_cgen_dest, _cgen_offset, FixtureType);
		{
			// The loop runs on the constant ChannelCount, not on the array length, so exactly four
			// entries are written.
			for (Int32 ii = 0; ii < ChannelCount; ii++) {
				{
					_cgen_offset = Channels[ii].serialize(_cgen_dest, _cgen_offset);
				}
			}
		}
		_cgen_offset = EnumCodec.WriteAioChannelDirection(_cgen_dest, _cgen_offset, Direction);
		_cgen_offset = EnumCodec.WriteAioChannelInterface(_cgen_dest, _cgen_offset, InterfaceType);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, FixtureId);
		{
			// The three variable parts go last, after the enum fields that describe them, so a
			// reader has their types before it reaches their bytes.
			_cgen_offset = ActionPayload.serialize(_cgen_dest, _cgen_offset);
		}
		{
			_cgen_offset = DirectionAttributes.Serialize(_cgen_dest, _cgen_offset);
		}
		{
			_cgen_offset = InterfaceAttributes.Serialize(_cgen_dest, _cgen_offset);
		}

		return _cgen_offset;
	}

	public Int32 serialLength() {
		Int32 _Length = 0;

		_Length++;
		// Enum widths are asked of EnumCodec for the current value, so changing FixtureType,
		// Direction or InterfaceType can change the total.
		_Length += EnumCodec.GetAioFixtureSize(FixtureType);
		{
			for (Int32 ii = 0; ii < ChannelCount; ii++) {
				_Length += Channels[ii].serialLength();
			}
		}
		_Length += EnumCodec.GetAioChannelDirectionSize(Direction);
		_Length += EnumCodec.GetAioChannelInterfaceSize(InterfaceType);
		_Length++;
		// These three lengths need the variable parts to be set. Example: if each enum takes 1
		// byte, each of the four channels takes 2, and the parts take 4, 0 and 3 bytes, the total
		// is 1+1+8+1+1+1+4+0+3 = 20.
		_Length += ActionPayload.serialLength();
		_Length += DirectionAttributes.SerialLength();
		_Length += InterfaceAttributes.SerialLength();
		return _Length;
	}

	// Get deserialized transaction from buffer

	public static FixtureChannel FromBytes(Byte[] _buffer) {
		return FromBytesAt(_buffer, 0);
	}

	public static FixtureChannel FromBytesAt(Byte[] _buffer, Int32 _offset) {
		// The new object's channel entries are filled in place; the end offset returned by
		// deserialize is discarded here.
		FixtureChannel _retval = new FixtureChannel();

		{
			_retval.deserialize(_buffer, _offset);
		}
		return _retval;
	}

	public Int32 deserialize(Byte[] _cgen_src, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kValidEntry_member);
		_cgen_offset = EnumCodec.ReadAioFixture(_cgen_src, _cgen_offset, out kFixtureType_member);
		{
			for (Int32 ii = 0; ii < ChannelCount; ii++) {
				_cgen_offset = Channels[ii].deserialize(_cgen_src, _cgen_offset);
			}
		}
		_cgen_offset = EnumCodec.ReadAioChannelDirection(_cgen_src, _cgen_offset, out kDirection_member);
		_cgen_offset = EnumCodec.ReadAioChannelInterface(_cgen_src, _cgen_offset, out kInterfaceType_member);
		// FixtureId is the last fixed field, and every part after it takes its type from the three
		// enums just read.
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kFixtureID_member);

		// The action payload type depends on the fixture type
		switch (FixtureType) {
			// All the listed fixture types share ExecutedNumbers. A fixture type not listed here
			// reads no payload bytes and leaves ActionPayload as it was, so the direction and
			// interface attributes are then read from where a payload would have started.
			case EnumCodec.TAIOFixture.kAIOFixture_none:
			case EnumCodec.TAIOFixture.kAIOFixture_i:
			case EnumCodec.TAIOFixture.kAIOFixture_rgb:
			case EnumCodec.TAIOFixture.kAIOFixture_rgbi:
			case EnumCodec.TAIOFixture.kAIOFixture_rgbw:
			case EnumCodec.TAIOFixture.kAIOFixture_cct:
			case EnumCodec.TAIOFixture.kAIOFixture_ccti:
			case EnumCodec.TAIOFixture.kAIOFixture_cctduvi:
			case EnumCodec.TAIOFixture.kAIOFixture_masterIntensity:
			case EnumCodec.TAIOFixture.kAIOFixture_XYIVibrancy:
			case EnumCodec.TAIOFixture.kAIOFixture_cctDuvIVibrancy:
			case EnumCodec.TAIOFixture.kAIOFixture_cctIVibrancy:
			case EnumCodec.TAIOFixture.kAIOFixture_cctVibrancy:
			case EnumCodec.TAIOFixture.kAIOFixture_IVibrancy:
			case EnumCodec.TAIOFixture.kAIOFixture_vibrancy:
				// A fresh object is created on each call, so any payload held before is replaced
				// rather than reused.
				vACTION_MESSAGE_PAYLOAD_member = new ExecutedNumbers();
				_cgen_offset = ActionPayload.deserialize(_cgen_src, _cgen_offset);
				break;
			case EnumCodec.TAIOFixture.kAIOFixture_binaryDigit:
				vACTION_MESSAGE_PAYLOAD_member = new BinaryDigitMessage();
				_cgen_offset = ActionPayload.deserialize(_cgen_src, _cgen_offset);
				break;
			case EnumCodec.TAIOFixture.kAIOFixture_resetTimer:
				vACTION_MESSAGE_PAYLOAD_member = new ResetTimerMessage();
				_cgen_offset = ActionPayload.deserialize(_cgen_src, _cgen_offset);
				break;
			case EnumCodec.TAIOFixture.kAIOFixture_scaledValue:
				vACTION_MESSAGE_PAYLOAD_member = new ScaledIntensityMessage();
				_cgen_offset = ActionPayload.deserialize(_cgen_src, _cgen_offset);
				break;
		}

		// The direction attributes type depends on the channel direction
		switch (Direction) {
			// Only input and output are handled; any other Direction value reads no attribute
			// bytes and keeps the previous DirectionAttributes.
			case EnumCodec.TAIOChannelDirection.kAIOChannelDirection_input:
				vDIRECTION_ATTRIBUTES_member = new ReservedInfo();
				_cgen_offset = DirectionAttributes.Deserialize(_cgen_src, _cgen_offset);
				break;
			case EnumCodec.TAIOChannelDirection.kAIOChannelDirection_output:
				vDIRECTION_ATTRIBUTES_member = new ChannelInfo();
				_cgen_offset = DirectionAttributes.Deserialize(_cgen_src, _cgen_offset);
				break;
		}

		// The interface attributes type depends on the channel interface
		switch (InterfaceType) {
			// Three interfaces share SpareBlock and two share ThresholdSettings; an InterfaceType
			// not listed here reads nothing and keeps the previous InterfaceAttributes.
			case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VBallastMode:
			case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VConsoleMode:
			case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_024V:
				vINTERFACE_ATTRIBUTES_member = new SpareBlock();
				_cgen_offset = InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
				break;
			case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure:
			case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure020V:
				vINTERFACE_ATTRIBUTES_member = new ThresholdSettings();
				_cgen_offset = InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
				break;
			case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_momentaryOutput:
				vINTERFACE_ATTRIBUTES_member = new MomentaryOutput();
				_cgen_offset = InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
				break;
		}

		// The returned offset points past the interface attributes, which lets a container such as
		// EntryRecord carry on reading after this channel.
		return _cgen_offset;
	}

	public override string ToString() {
		var _kDeserialized = "{";

		_kDeserialized += "validEntry: ";
		_kDeserialized += "0x" + (this.ValidEntry).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "fixtureType: ";
		// Enum fields are appended by their ToString names, while byte fields are printed as two
		// hex digits; for example, a FixtureId of 10 prints as 0x0a.
		_kDeserialized += this.FixtureType;
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "channelList: ";
		var _kChannelKtoCSeparator = "[" ;
		{
			for (Int32 ii = 0; ii < ChannelCount; ii++) {
				_kDeserialized += _kChannelKtoCSeparator + (this.Channels[ii]).ToString();
				_kChannelKtoCSeparator = ", ";
			}
		}
		_kDeserialized += "]";
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "direction: ";
		_kDeserialized += this.Direction;
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "interfaceType: ";
		_kDeserialized += this.InterfaceType;
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "fixtureID: ";
		_kDeserialized += "0x" + (this.FixtureId).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "action_message_payload: ";
		_kDeserialized += (this.ActionPayload).ToString();
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "directionAttributes: ";
		_kDeserialized += (this.DirectionAttributes).ToString();
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "interfaceAttributes: ";
		_kDeserialized += (this.InterfaceAttributes).ToString();
		_kDeserialized += "}";
		_kDeserialized += "\n";
		return _kDeserialized;
	}
}
