/*
 * Holds one channel's configuration and converts it to and from a byte buffer at a given offset. A
 * fixed header of channel number, fixture, four ChannelRecord slots, direction, interface type and
 * priority comes first. Three variable payloads follow, and deserialize picks their concrete types
 * from the Fixture, Direction and InterfaceType values it has just read. serialize, deserialize
 * and serialLength walk the same field order, and each returns or counts the position just past
 * its last byte, so an enclosing record can continue writing or reading from there. The As*
 * accessors hand a payload back as one concrete type, or null.
 */
using System.Text;


public class AioChannel2: IRecordSerializer
{
	/// <summary>
	/// Matches the four slots the default constructor allocates. The serialize, deserialize,
	/// serialLength and ToString loops use the literal 4 rather than this constant, so changing the
	/// constant alone does not change the layout.
	/// </summary>
	public const uint SlotCount = 4;

	private byte channelNumber;
	private EnumCodec.TAIOFixture fixture;
	/// <summary>
	/// Must hold at least four non-null records before serialize, deserialize, serialLength or
	/// ToString run, because each of them indexes slots 0 to 3 directly. deserialize fills the
	/// existing records in place and does not create new ones.
	/// </summary>
	private ChannelRecord[] slots;
	private EnumCodec.TAIOChannelDirection direction;
	private EnumCodec.TAIOChannelInterface interfaceType;
	private byte priority;
	/// <summary>
	/// deserialize chooses the concrete type from Fixture. serialize and serialLength call whatever
	/// object is stored here without comparing it to Fixture, so a caller who changes Fixture must
	/// also store a matching payload, or the bytes will not read back the same way.
	/// </summary>
	private IRecordSerializer fixtureData;
	/// <summary>
	/// deserialize chooses the concrete type from Direction, and serialize writes it after the
	/// fixture payload.
	/// </summary>
	private ISegmentSerializer channelData;
	/// <summary>
	/// deserialize chooses the concrete type from InterfaceType, and it is always the last part of
	/// the layout.
	/// </summary>
	private IBlockSerializer interfaceData;

	public byte ChannelNumber
	{
		get
		{
			return this.channelNumber;
		}
		set
		{
			this.channelNumber = value;
		}
	}

	public EnumCodec.TAIOFixture Fixture
	{
		get
		{
			return this.fixture;
		}
		set
		{
			this.fixture = value;
		}
	}

	public ChannelRecord[] Slots
	{
		get
		{
			return this.slots;
		}
		set
		{
			this.slots = value;
		}
	}

	public EnumCodec.TAIOChannelDirection Direction
	{
		get
		{
			return this.direction;
		}
		set
		{
			this.direction = value;
		}
	}

	public EnumCodec.TAIOChannelInterface InterfaceType
	{
		get
		{
			return this.interfaceType;
		}
		set
		{
			this.interfaceType = value;
		}
	}

	public byte Priority
	{
		get
		{
			return this.priority;
		}
		set
		{
			this.priority = value;
		}
	}

	public IRecordSerializer FixtureData
	{
		get
		{
			return this.fixtureData;
		}
		set
		{
			this.fixtureData = value;
		}
	}

	/// <summary>
	/// Returns fixtureData cast to Digest128, or null when fixtureData is null or of another type.
	/// The AsScalarFixture accessors below use the same test and return the same object whatever
	/// Fixture holds.
	/// </summary>
	public Digest128 AsScalarFixture1
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture2
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture3
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture4
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture5
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture6
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture7
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture8
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	/// <summary>
	/// Non-null only when fixtureData is an IndexedValue, which deserialize creates for
	/// kAIOFixture_binaryDigit or a caller sets directly.
	/// </summary>
	public IndexedValue AsBinaryDigitFixture
	{
		get
		{
			IndexedValue result;
			if (this.fixtureData == null || !(this.fixtureData is IndexedValue))
			{
				result = null;
			}
			else
			{
				result = ((IndexedValue)this.fixtureData);
			}
			return result;
		}
	}

	/// <summary>
	/// Non-null only when fixtureData is an IndexedRef, which deserialize creates for
	/// kAIOFixture_resetTimer.
	/// </summary>
	public IndexedRef AsResetTimerFixture
	{
		get
		{
			IndexedRef result;
			if (this.fixtureData == null || !(this.fixtureData is IndexedRef))
			{
				result = null;
			}
			else
			{
				result = ((IndexedRef)this.fixtureData);
			}
			return result;
		}
	}

	/// <summary>
	/// Non-null only when fixtureData is a RecordEnvelope, which deserialize creates for
	/// kAIOFixture_scaledValue.
	/// </summary>
	public RecordEnvelope AsScaledValueFixture
	{
		get
		{
			RecordEnvelope result;
			if (this.fixtureData == null || !(this.fixtureData is RecordEnvelope))
			{
				result = null;
			}
			else
			{
				result = ((RecordEnvelope)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture9
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture10
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture11
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture12
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture13
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture14
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public Digest128 AsScalarFixture15
	{
		get
		{
			Digest128 result;
			if (this.fixtureData == null || !(this.fixtureData is Digest128))
			{
				result = null;
			}
			else
			{
				result = ((Digest128)this.fixtureData);
			}
			return result;
		}
	}

	public ISegmentSerializer ChannelData
	{
		get
		{
			return this.channelData;
		}
		set
		{
			this.channelData = value;
		}
	}

	/// <summary>
	/// Non-null only when channelData is a CounterSection, which deserialize creates for the input
	/// direction.
	/// </summary>
	public CounterSection AsInputChannelData
	{
		get
		{
			CounterSection result;
			if (this.channelData == null || !(this.channelData is CounterSection))
			{
				result = null;
			}
			else
			{
				result = ((CounterSection)this.channelData);
			}
			return result;
		}
	}

	/// <summary>
	/// Non-null only when channelData is a LinkDescriptor, which deserialize creates for the output
	/// direction.
	/// </summary>
	public LinkDescriptor AsOutputChannelData
	{
		get
		{
			LinkDescriptor result;
			if (this.channelData == null || !(this.channelData is LinkDescriptor))
			{
				result = null;
			}
			else
			{
				result = ((LinkDescriptor)this.channelData);
			}
			return result;
		}
	}

	public IBlockSerializer InterfaceData
	{
		get
		{
			return this.interfaceData;
		}
		set
		{
			this.interfaceData = value;
		}
	}

	/// <summary>
	/// Non-null when interfaceData is a VoltageInterfacePayload, which deserialize creates for the
	/// 010VBallastMode, 010VConsoleMode and 024V interfaces. The next two accessors return the same
	/// object.
	/// </summary>
	public VoltageInterfacePayload AsVoltageInterfaceData1
	{
		get
		{
			VoltageInterfacePayload result;
			if (this.interfaceData == null || !(this.interfaceData is VoltageInterfacePayload))
			{
				result = null;
			}
			else
			{
				result = ((VoltageInterfacePayload)this.interfaceData);
			}
			return result;
		}
	}

	public VoltageInterfacePayload AsVoltageInterfaceData2
	{
		get
		{
			VoltageInterfacePayload result;
			if (this.interfaceData == null || !(this.interfaceData is VoltageInterfacePayload))
			{
				result = null;
			}
			else
			{
				result = ((VoltageInterfacePayload)this.interfaceData);
			}
			return result;
		}
	}

	public VoltageInterfacePayload AsVoltageInterfaceData3
	{
		get
		{
			VoltageInterfacePayload result;
			if (this.interfaceData == null || !(this.interfaceData is VoltageInterfacePayload))
			{
				result = null;
			}
			else
			{
				result = ((VoltageInterfacePayload)this.interfaceData);
			}
			return result;
		}
	}

	/// <summary>
	/// Non-null when interfaceData is a ContactClosurePayload, which deserialize creates for both
	/// contactClosure and contactClosure020V. The next accessor returns the same object.
	/// </summary>
	public ContactClosurePayload AsContactInterfaceData1
	{
		get
		{
			ContactClosurePayload result;
			if (this.interfaceData == null || !(this.interfaceData is ContactClosurePayload))
			{
				result = null;
			}
			else
			{
				result = ((ContactClosurePayload)this.interfaceData);
			}
			return result;
		}
	}

	public ContactClosurePayload AsContactInterfaceData2
	{
		get
		{
			ContactClosurePayload result;
			if (this.interfaceData == null || !(this.interfaceData is ContactClosurePayload))
			{
				result = null;
			}
			else
			{
				result = ((ContactClosurePayload)this.interfaceData);
			}
			return result;
		}
	}

	/// <summary>
	/// Non-null only when interfaceData is a MomentaryOutputPayload, which deserialize creates for
	/// momentaryOutput.
	/// </summary>
	public MomentaryOutputPayload AsMomentaryInterfaceData
	{
		get
		{
			MomentaryOutputPayload result;
			if (this.interfaceData == null || !(this.interfaceData is MomentaryOutputPayload))
			{
				result = null;
			}
			else
			{
				result = ((MomentaryOutputPayload)this.interfaceData);
			}
			return result;
		}
	}

	/// <summary>
	/// Allocates four empty slot records so deserialize has objects to fill. The three payload
	/// fields stay null until deserialize or a setter assigns them, so they must be set before
	/// serialLength, serialize or ToString, which call them directly.
	/// </summary>
	public AioChannel2()
	{
		this.slots = new ChannelRecord[4];
		for (int i = 0; i < this.Slots.Length; i++)
		{
			this.Slots[i] = new ChannelRecord();
		}
	}

	/// <summary>
	/// Stores every argument as given, with no checks. slots must still have at least four non-null
	/// entries, and the payloads should match the three enum values for a round trip to reproduce
	/// them.
	/// </summary>
	public AioChannel2(byte channelNumber, EnumCodec.TAIOFixture fixture, ChannelRecord[] slots, EnumCodec.TAIOChannelDirection direction, EnumCodec.TAIOChannelInterface interfaceType, byte priority, IRecordSerializer fixtureData, ISegmentSerializer channelData, IBlockSerializer interfaceData)
	{
		this.channelNumber = channelNumber;
		this.fixture = fixture;
		this.slots = slots;
		this.direction = direction;
		this.interfaceType = interfaceType;
		this.priority = priority;
		this.fixtureData = fixtureData;
		this.channelData = channelData;
		this.interfaceData = interfaceData;
	}

	/// <summary>
	/// Sizes the buffer with serialLength and then writes from offset 0. This works only because
	/// serialLength counts exactly the bytes serialize writes.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] array = new byte[this.serialLength()];
		this.serialize(array, 0);
		return array;
	}

	/// <summary>
	/// Each writer takes the current offset and returns the next one. For example, starting at 10,
	/// the channel number leaves the offset at 11, and every later field continues from the
	/// returned value. The final return is the offset just past the interface payload, which lets a
	/// container such as AioSlotConfig chain after it.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ChannelNumber);
		_cgen_offset = EnumCodec.WriteAioFixture(_cgen_dest, _cgen_offset, this.Fixture);
		// Slots are written in index order 0 to 3, the same order deserialize reads them.
		for (int i = 0; i < 4; i++)
		{
			_cgen_offset = this.Slots[i].serialize(_cgen_dest, _cgen_offset);
		}
		_cgen_offset = EnumCodec.WriteAioChannelDirection(_cgen_dest, _cgen_offset, this.Direction);
		_cgen_offset = EnumCodec.WriteAioChannelInterface(_cgen_dest, _cgen_offset, this.InterfaceType);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Priority);
		// The payload order must stay fixture, then channel, then interface, to match deserialize
		// and serialLength.
		_cgen_offset = this.FixtureData.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = this.ChannelData.WriteSegment(_cgen_dest, _cgen_offset);
		return this.InterfaceData.WriteBlock(_cgen_dest, _cgen_offset);
	}

	public static AioChannel2 FromBytes(byte[] source)
	{
		return AioChannel2.FromBytesAt(source, 0);
	}

	/// <summary>
	/// The offset returned by deserialize is discarded here. Callers that need the end position
	/// should call deserialize themselves.
	/// </summary>
	public static AioChannel2 FromBytesAt(byte[] source, int offset)
	{
		AioChannel2 aioChannel2 = new AioChannel2();
		aioChannel2.deserialize(source, offset);
		return aioChannel2;
	}

	/// <summary>
	/// The header fields are read in the same order serialize writes them. This order is required
	/// because the three switches below need Fixture, Direction and InterfaceType to be read before
	/// they can choose a type for each payload.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.channelNumber);
		_cgen_offset = EnumCodec.ReadAioFixture(_cgen_src, _cgen_offset, out this.fixture);
		for (int i = 0; i < 4; i++)
		{
			_cgen_offset = this.Slots[i].deserialize(_cgen_src, _cgen_offset);
		}
		_cgen_offset = EnumCodec.ReadAioChannelDirection(_cgen_src, _cgen_offset, out this.direction);
		_cgen_offset = EnumCodec.ReadAioChannelInterface(_cgen_src, _cgen_offset, out this.interfaceType);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.priority);
		// Most listed fixtures get a Digest128. The exceptions are binaryDigit, resetTimer and
		// scaledValue. For a Fixture value not listed, no fixture bytes are consumed and
		// fixtureData keeps its earlier value (null on a fresh instance), so the channel payload
		// is then read from the current offset.
		switch (this.Fixture)
		{
		case EnumCodec.TAIOFixture.kAIOFixture_none:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_i:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_rgb:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_rgbi:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_rgbw:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_cct:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_ccti:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_cctduvi:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_binaryDigit:
			this.fixtureData = new IndexedValue();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_resetTimer:
			this.fixtureData = new IndexedRef();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_scaledValue:
			this.fixtureData = new RecordEnvelope();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_masterIntensity:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_XYIVibrancy:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_cctDuvIVibrancy:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_cctIVibrancy:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_cctVibrancy:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_IVibrancy:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOFixture.kAIOFixture_vibrancy:
			this.fixtureData = new Digest128();
			_cgen_offset = this.FixtureData.deserialize(_cgen_src, _cgen_offset);
			break;
		}
		// Only input and output are handled. Any other Direction consumes no bytes and leaves
		// channelData unchanged.
		switch (this.Direction)
		{
		case EnumCodec.TAIOChannelDirection.kAIOChannelDirection_input:
			this.channelData = new CounterSection();
			_cgen_offset = this.ChannelData.ReadSegment(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOChannelDirection.kAIOChannelDirection_output:
			this.channelData = new LinkDescriptor();
			_cgen_offset = this.ChannelData.ReadSegment(_cgen_src, _cgen_offset);
			break;
		}
		// Any InterfaceType not listed consumes no bytes and leaves interfaceData unchanged.
		switch (this.InterfaceType)
		{
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VBallastMode:
			this.interfaceData = new VoltageInterfacePayload();
			_cgen_offset = this.InterfaceData.ReadBlock(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VConsoleMode:
			this.interfaceData = new VoltageInterfacePayload();
			_cgen_offset = this.InterfaceData.ReadBlock(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_024V:
			this.interfaceData = new VoltageInterfacePayload();
			_cgen_offset = this.InterfaceData.ReadBlock(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure:
			this.interfaceData = new ContactClosurePayload();
			_cgen_offset = this.InterfaceData.ReadBlock(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure020V:
			this.interfaceData = new ContactClosurePayload();
			_cgen_offset = this.InterfaceData.ReadBlock(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_momentaryOutput:
			this.interfaceData = new MomentaryOutputPayload();
			_cgen_offset = this.InterfaceData.ReadBlock(_cgen_src, _cgen_offset);
			break;
		}
		// This is the offset just past the last payload read, which may be less than serialLength
		// if a switch matched no case.
		return _cgen_offset;
	}

	/// <summary>
	/// The count follows serialize field by field. The two plain increments count the one-byte
	/// channel number and priority. Enum sizes come from EnumCodec for the current value, and the
	/// payloads report their own lengths, so the total depends on which payload types are stored.
	/// </summary>
	public int serialLength()
	{
		int num = 0;
		num++;
		num += EnumCodec.GetAioFixtureSize(this.Fixture);
		for (int i = 0; i < 4; i++)
		{
			num += this.Slots[i].serialLength();
		}
		num += EnumCodec.GetAioChannelDirectionSize(this.Direction);
		num += EnumCodec.GetAioChannelInterfaceSize(this.InterfaceType);
		num++;
		num += this.FixtureData.serialLength();
		num += this.ChannelData.SegmentLength();
		return num + this.InterfaceData.BlockLength();
	}

	/// <summary>
	/// Builds a text dump from lookup strings, pairing a label with each field. Byte fields are
	/// formatted with byteFormat after a common prefix. In the slot list, text2 starts as an
	/// opening string and becomes the separator after the first slot, so the separator appears only
	/// between slots. The payloads' ToString is called directly, so all three must be non-null.
	/// </summary>
	public override string ToString()
	{
		string separator = StringLookup.GetString(23589);
		string byteFormat = StringLookup.GetString(23495);
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(18914);
		text += StringLookup.GetString(23326) + this.ChannelNumber.ToString(byteFormat);
		text += separator;
		text += StringLookup.GetString(21715);
		text += this.Fixture.ToString();
		text += separator;
		text += StringLookup.GetString(18903);
		string text2 = StringLookup.GetString(23497);
		for (int i = 0; i < 4; i++)
		{
			text += text2;
			text += this.Slots[i].ToString();
			text2 = separator;
		}
		text += StringLookup.GetString(23479);
		text += separator;
		text += StringLookup.GetString(18442);
		text += this.Direction.ToString();
		text += separator;
		text += StringLookup.GetString(18458);
		text += this.InterfaceType.ToString();
		text += separator;
		text += StringLookup.GetString(18454);
		text += StringLookup.GetString(23326) + this.Priority.ToString(byteFormat);
		text += separator;
		text += StringLookup.GetString(22183);
		text += this.FixtureData.ToString();
		text += separator;
		text += StringLookup.GetString(18905);
		text += this.ChannelData.ToString();
		text += separator;
		text += StringLookup.GetString(18686);
		text += this.InterfaceData.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
