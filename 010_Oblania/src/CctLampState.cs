/// <summary>
/// Holds a lamp state as two 16-bit values (colour temperature and level) followed by a Counter and
/// a ShortId, and converts it to and from a byte layout in that fixed order. VectorLength sizes the
/// array that Serialize fills through WriteVector, and ReadVector walks the same order back. Each
/// step takes the running offset and returns the offset just past what it handled, so calls chain
/// and the caller learns where the next field begins.
/// </summary>
public class CctLampState : IVectorSerializer
{

	private ushort colorTemperature;

	private ushort level;

	private Counter controlFlags;

	private ShortId trailer;

	public ushort ColorTemperature
	{
		get
		{
			return colorTemperature;
		}
		set
		{
			colorTemperature = value;
		}
	}

	public ushort Level
	{
		get
		{
			return level;
		}
		set
		{
			level = value;
		}
	}

	public Counter ControlFlags
	{
		get
		{
			return controlFlags;
		}
		set
		{
			controlFlags = value;
		}
	}

	public ShortId Trailer
	{
		get
		{
			return trailer;
		}
		set
		{
			trailer = value;
		}
	}

	/// <summary>
	/// Creates the nested parts because ReadVector fills the existing ControlFlags and Trailer
	/// instead of making new ones.
	/// </summary>
	public CctLampState()
	{
		controlFlags = new Counter();
		trailer = new ShortId();
	}

	/// <summary>
	/// Stores the given parts without checks; WriteVector and VectorLength call into ControlFlags
	/// and Trailer, so both must be set.
	/// </summary>
	public CctLampState(ushort colorTemperature, ushort level, Counter controlFlags, ShortId trailer)
	{
		this.colorTemperature = colorTemperature;
		this.level = level;
		this.controlFlags = controlFlags;
		this.trailer = trailer;
	}

	public byte[] Serialize()
	{
		// Sizing from VectorLength keeps the array exactly as long as WriteVector's output.
		byte[] array = new byte[VectorLength()];
		WriteVector(array, 0);
		return array;
	}

	public int WriteVector(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(buffer, offset, ColorTemperature);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Level);
		offset = ControlFlags.WriteTo(buffer, offset);
		offset = Trailer.WriteTo(buffer, offset);
		return offset;
	}

	public static CctLampState Deserialize(byte[] buffer)
	{
		return Deserialize(buffer, 0);
	}

	public static CctLampState Deserialize(byte[] buffer, int offset)
	{
		CctLampState state = new CctLampState();
		state.ReadVector(buffer, offset);
		return state;
	}

	public int ReadVector(byte[] buffer, int offset)
	{
		// Reads into the backing fields through out, bypassing the property setters.
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out colorTemperature);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out level);
		offset = ControlFlags.ReadFrom(buffer, offset);
		offset = Trailer.ReadFrom(buffer, offset);
		return offset;
	}

	/// <summary>
	/// The two 2-byte values give a fixed 4 bytes; the rest depends on the nested parts. For
	/// example, parts reporting 1 and 2 bytes make 7.
	/// </summary>
	public int VectorLength()
	{
		int num = 0;
		num += 2;
		num += 2;
		num += ControlFlags.GetSize();
		return num + Trailer.GetSize();
	}

	public override string ToString()
	{
		// Labels come from StringLookup by numeric key; keys 23614, 23589 and 24020 also frame the
		// other classes' output.
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(95536);
		text = text + StringLookup.GetString(23326) + ColorTemperature.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(95546);
		text = text + StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94175);
		text += ControlFlags.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(19993);
		text += Trailer.ToString();
		return text + StringLookup.GetString(24020);
	}
}
