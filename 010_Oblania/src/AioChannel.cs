/// <summary>
/// Models one analog I/O channel record and converts it to and from a flat byte layout. The layout
/// is slot, index, then the interface, direction and fixture codes, then a fixture payload, then an
/// interface payload. During deserialize, the Fixture and Interface codes decide which concrete
/// payload classes are created to read the trailing bytes, because the payloads carry no type tag
/// of their own. serialLength, serialize and deserialize walk the fields in the same order and must
/// be changed together. The As* properties give typed views of the stored payloads.
/// </summary>
public class AioChannel : IRecordSerializer {
	private byte slot;
	/// <summary>
	/// AIO channel we're connected to (0..4) 
	/// </summary>
	public byte Slot {
		get { return slot; }
		set { slot = value; }
	}
	private byte index;
	/// <summary>
	/// Library index of this channel (0..255) 
	/// </summary>
	public byte Index {
		get { return index; }
		set { index = value; }
	}
	private EnumCodec.TAIOChannelInterface channelInterface;
	/// <summary>
	/// electrical interface 
	/// </summary>
	public EnumCodec.TAIOChannelInterface Interface {
		get { return channelInterface; }
		set { channelInterface = value; }
	}
	private EnumCodec.TAIOChannelDirection direction;
	/// <summary>
	/// electrical direction 
	/// </summary>
	public EnumCodec.TAIOChannelDirection Direction {
		get { return direction; }
		set { direction = value; }
	}
	private EnumCodec.TAIOChannelFixture fixture;
	/// <summary>
	/// Fixture type connected to this channel 
	/// </summary>
	public EnumCodec.TAIOChannelFixture Fixture {
		get { return fixture; }
		set { fixture = value; }
	}
	/// <summary>
	/// Holds whichever payload object was assigned or created by deserialize. serialize writes it
	/// directly after the fixture code, with no length or tag in front of it.
	/// </summary>
	private IRecordSerializer fixturePayload;
	/// <summary>
	/// Fixture configuration for this channel 
	/// </summary>
	public IRecordSerializer FixturePayload {
		get { return fixturePayload; }
		set { fixturePayload = value; }
	}
	/// <summary>
	/// Each As*Fixture view is a plain cast with as: it returns null when FixturePayload is null or
	/// of another class. It does not look at Fixture, so AsRedFixture returns the NoPayload even
	/// when Fixture is intensity or none.
	/// </summary>
	public NoPayload AsNoneFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsIntensityFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsRedFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsGreenFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsBlueFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsWhiteFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsCctFixture {
		get { return fixturePayload as NoPayload; }
	}
	public NoPayload AsDuvFixture {
		get { return fixturePayload as NoPayload; }
	}
	/// <summary>
	/// Non-null only when the stored payload is a ResetTimerPayload, which deserialize creates only
	/// for the resetTimer fixture code.
	/// </summary>
	public ResetTimerPayload AsResetTimer {
		get { return fixturePayload as ResetTimerPayload; }
	}
	public BinaryDigitPayload AsBinaryDigit {
		get { return fixturePayload as BinaryDigitPayload; }
	}
	public ScaledValuePayload AsScaledValue {
		get { return fixturePayload as ScaledValuePayload; }
	}
	public NoPayload AsMasterIntensityFixture {
		get { return fixturePayload as NoPayload; }
	}
	/// <summary>
	/// Typed as IBlockSerializer rather than IRecordSerializer, so it is written and read through
	/// WriteBlock, ReadBlock and BlockLength instead of serialize and deserialize.
	/// </summary>
	private IBlockSerializer interfacePayload;
	/// <summary>
	/// Interface configuration for this channel 
	/// </summary>
	public IBlockSerializer InterfacePayload {
		get { return interfacePayload; }
		set { interfacePayload = value; }
	}
	/// <summary>
	/// The three voltage views return the same object whatever the voltage mode is; only Interface
	/// tells the modes apart.
	/// </summary>
	public VoltageInterfacePayload AsVoltage010Ballast {
		get { return interfacePayload as VoltageInterfacePayload; }
	}
	public VoltageInterfacePayload AsVoltage010Console {
		get { return interfacePayload as VoltageInterfacePayload; }
	}
	public VoltageInterfacePayload AsVoltage024 {
		get { return interfacePayload as VoltageInterfacePayload; }
	}
	/// <summary>
	/// Both contact-closure views cast to the same class, so they return the same object for either
	/// contact-closure interface code.
	/// </summary>
	public ContactClosurePayload AsContactClosure {
		get { return interfacePayload as ContactClosurePayload; }
	}
	public ContactClosurePayload AsContactClosure020 {
		get { return interfacePayload as ContactClosurePayload; }
	}
	public MomentaryOutputPayload AsMomentaryOutput {
		get { return interfacePayload as MomentaryOutputPayload; }
	}
	/// <summary>
	/// Leaves both payloads null. Set them, or call deserialize, before serialize, serialLength or
	/// ToString, because each of these calls through both payloads.
	/// </summary>
	public AioChannel() { }
	/// <summary>
	/// Stores the payloads exactly as given, without checking them against fixture or
	/// channelInterface. They should match those codes, because deserialize picks the payload
	/// classes from the codes and so decides how many bytes it reads back.
	/// </summary>
	public AioChannel(byte slot, byte index, EnumCodec.TAIOChannelInterface channelInterface, EnumCodec.TAIOChannelDirection direction, EnumCodec.TAIOChannelFixture fixture, IRecordSerializer fixturePayload, IBlockSerializer interfacePayload) {
		this.slot = slot;
		this.index = index;
		this.channelInterface = channelInterface;
		this.direction = direction;
		this.fixture = fixture;
		this.fixturePayload = fixturePayload;
		this.interfacePayload = interfacePayload;
	}
	/// <summary>
	/// Sizes the buffer with serialLength first, so serialize fills it exactly from offset 0 to its
	/// end.
	/// </summary>
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[serialLength()];
		serialize(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes the fields at _cgen_offset in wire order and returns the offset just past the last
	/// byte, so the caller can append further data. _cgen_dest must have serialLength() bytes free
	/// from that offset.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		/* Slot = {slot} is 1 octets */
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Slot);
		/* Index = {index} is 1 octets */
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Index);
		/* Interface = {channelInterface} is 1 octets */
		_cgen_offset = EnumCodec.WriteAioChannelInterface(_cgen_dest, _cgen_offset, Interface);
		/* Direction = {direction} is 1 octets */
		_cgen_offset = EnumCodec.WriteAioChannelDirection(_cgen_dest, _cgen_offset, Direction);
		/* Fixture = {fixture} is 1 octets */
		_cgen_offset = EnumCodec.WriteAioChannelFixture(_cgen_dest, _cgen_offset, Fixture);
		/* FixturePayload = {fixturePayload} is BASED-TYPE octets */
		_cgen_offset = FixturePayload.serialize(_cgen_dest, _cgen_offset);
		/* InterfacePayload = {interfacePayload} is BASED-TYPE octets */
		_cgen_offset = InterfacePayload.WriteBlock(_cgen_dest, _cgen_offset);
		// Each write call returns the advanced offset, so this is the original offset plus
		// serialLength().
		return _cgen_offset;
	}
	public static AioChannel FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	/// <summary>
	/// Discards the end offset that deserialize returns; call deserialize directly when more data
	/// follows this record.
	/// </summary>
	public static AioChannel FromBytesAt(byte[] source, int offset) {
		AioChannel _cgen_ret = new AioChannel();
		_cgen_ret.deserialize(source, offset);
		return _cgen_ret;
	}
	/// <summary>
	/// Reads the fixed fields first because Fixture and Interface, read here, select the payload
	/// classes for the bytes that follow. Returns the offset after the interface payload.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		/* Slot = {slot} is 1 octets */
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out slot);
		/* Index = {index} is 1 octets */
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out index);
		/* Interface = {channelInterface} is 1 octets */
		_cgen_offset = EnumCodec.ReadAioChannelInterface(_cgen_src, _cgen_offset, out channelInterface);
		/* Direction = {direction} is 1 octets */
		_cgen_offset = EnumCodec.ReadAioChannelDirection(_cgen_src, _cgen_offset, out direction);
		/* Fixture = {fixture} is 1 octets */
		_cgen_offset = EnumCodec.ReadAioChannelFixture(_cgen_src, _cgen_offset, out fixture);
		// Each case puts a fresh object of the class its code calls for into fixturePayload and
		// lets that object consume its own bytes. NoPayload reads none, BinaryDigitPayload two and
		// ScaledValuePayload four. A code that matches no case leaves fixturePayload as it was
		// (null on a new instance) and consumes no bytes.
		switch (Fixture) {
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_none:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_i:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_r:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_g:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_b:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_w:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_cct:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_duv:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_resetTimer:
			fixturePayload = new ResetTimerPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_binaryDigit:
			fixturePayload = new BinaryDigitPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_scaledValue:
			fixturePayload = new ScaledValuePayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_masterIntensity:
			fixturePayload = new NoPayload();
			_cgen_offset = FixturePayload.deserialize(_cgen_src, _cgen_offset); 
			break;
		}
		// Runs after the fixture switch because the interface block follows the fixture payload in
		// the buffer. Voltage modes read zero bytes, contact-closure modes five, and momentary
		// output two plus its two EnumCodec codes. A code with no case leaves interfacePayload
		// unchanged.
		switch (Interface) {
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VBallastMode:
			interfacePayload = new VoltageInterfacePayload();
			_cgen_offset = InterfacePayload.ReadBlock(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VConsoleMode:
			interfacePayload = new VoltageInterfacePayload();
			_cgen_offset = InterfacePayload.ReadBlock(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_024V:
			interfacePayload = new VoltageInterfacePayload();
			_cgen_offset = InterfacePayload.ReadBlock(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure:
			interfacePayload = new ContactClosurePayload();
			_cgen_offset = InterfacePayload.ReadBlock(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure020V:
			interfacePayload = new ContactClosurePayload();
			_cgen_offset = InterfacePayload.ReadBlock(_cgen_src, _cgen_offset); 
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_momentaryOutput:
			interfacePayload = new MomentaryOutputPayload();
			_cgen_offset = InterfacePayload.ReadBlock(_cgen_src, _cgen_offset); 
			break;
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Sums the same fields in the same order as serialize. The payload sizes come from the objects
	/// currently held, not from Fixture or Interface. Example: with one-octet codes, a none fixture
	/// on a voltage interface gives 1 + 1 + 3 + 0 + 0 = 5 bytes.
	/// </summary>
	public int serialLength() {
		int _cgen_total = 0;
		/* Slot = {slot} is 1 octets */
		_cgen_total++;
		/* Index = {index} is 1 octets */
		_cgen_total++;
		/* Interface = {channelInterface} is 1 octets */
		_cgen_total += EnumCodec.GetAioChannelInterfaceSize(Interface);
		/* Direction = {direction} is 1 octets */
		_cgen_total += EnumCodec.GetAioChannelDirectionSize(Direction);
		/* Fixture = {fixture} is 1 octets */
		_cgen_total += EnumCodec.GetAioChannelFixtureSize(Fixture);
		/* FixturePayload = {fixturePayload} is BASED-TYPE octets */
		_cgen_total += FixturePayload.serialLength();
		/* InterfacePayload = {interfacePayload} is BASED-TYPE octets */
		_cgen_total += InterfacePayload.BlockLength();
		return _cgen_total;
	}
	/// <summary>
	/// Builds the text from StringLookup fragments around each field, with each payload adding its
	/// own ToString output. Because of that, both payloads must be non-null here.
	/// </summary>
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(18469);
		acgn_result += StringLookup.GetString(23326) + Slot.ToString(StringLookup.GetString(23495)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18454);
		acgn_result += StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23495)); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18458);
		acgn_result += Interface.ToString(); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18442);
		acgn_result += Direction.ToString(); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(21715);
		acgn_result += Fixture.ToString(); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(22183);
		acgn_result += FixturePayload.ToString(); 
		acgn_result += StringLookup.GetString(23589);
		acgn_result += StringLookup.GetString(18686);
		acgn_result += InterfacePayload.ToString(); 
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
