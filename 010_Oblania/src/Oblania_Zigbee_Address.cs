using System.Linq;
using System.Text;

/// <summary>
/// Nothing is encoded: Identifier is never written or read, and the size is always zero.
/// </summary>
public class IdentifierPayload : IGroupSerializer
{
	private int _identifier;

	public int Identifier
	{
		get { return this._identifier; }
		set { this._identifier = value; }
	}

	public IdentifierPayload()
	{

	}

	/// <summary>
	/// Serialize IdentifierPayload
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] tmp = new byte[this.GroupLength()];
		this.WriteGroup(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize IdentifierPayload to buffer
	/// </summary>
	public int WriteGroup(byte[] buffer, int offset)
	{
		// Writes no bytes and returns the offset as given, so Identifier is lost on the wire.
		return offset;
	}

	/// <summary>
	/// Deserialize IdentifierPayload from buffer
	/// </summary>
	public static IdentifierPayload FromBytes(byte[] buffer)
	{
		return IdentifierPayload.FromBytesAt(buffer, 0);
	}

	/// <summary>
	/// Deserialize IdentifierPayload from buffer
	/// </summary>
	public static IdentifierPayload FromBytesAt(byte[] buffer, int offset)
	{
		var obj = new IdentifierPayload();
		obj.ReadGroup(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize IdentifierPayload from buffer
	/// </summary>
	public int ReadGroup(byte[] buffer, int offset)
	{
		// Reads nothing; after FromBytes, Identifier is always zero.
		return offset;
	}

	/// <summary>
	/// Get the size of IdentifierPayload
	/// </summary>
	public int GroupLength()
	{
		int size = 0;
		return size;
	}

	public override string ToString()
	{
		string __str = "";
		__str += "{";
		__str += "}";
		return __str;
	}

}

/// <summary>
/// Wraps one MacAddress with no header of its own, so its encoding is exactly the address bytes.
/// </summary>
public class WrappedPayload : IGroupSerializer
{
	private MacAddress _payload;

	public MacAddress Payload
	{
		get { return this._payload; }
		set { this._payload = value; }
	}

	public WrappedPayload()
	{
		// The payload is created up front so ReadGroup can fill it in place; the other constructor
		// takes whatever is passed, null included.
		this._payload = new MacAddress();
	}

	public WrappedPayload(MacAddress __payload)
	{
		this._payload = __payload;
	}

	/// <summary>
	/// Serialize WrappedPayload
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] tmp = new byte[this.GroupLength()];
		this.WriteGroup(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize WrappedPayload to buffer
	/// </summary>
	public int WriteGroup(byte[] buffer, int offset)
	{
		offset = this.Payload.WriteTo(buffer, offset);
		return offset;
	}

	/// <summary>
	/// Deserialize WrappedPayload from buffer
	/// </summary>
	public static WrappedPayload FromBytes(byte[] buffer)
	{
		return WrappedPayload.FromBytesAt(buffer, 0);
	}

	/// <summary>
	/// Deserialize WrappedPayload from buffer
	/// </summary>
	public static WrappedPayload FromBytesAt(byte[] buffer, int offset)
	{
		var obj = new WrappedPayload();
		obj.ReadGroup(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize WrappedPayload from buffer
	/// </summary>
	public int ReadGroup(byte[] buffer, int offset)
	{
		offset = this.Payload.ReadFrom(buffer, offset);
		return offset;
	}

	/// <summary>
	/// Get the size of WrappedPayload
	/// </summary>
	public int GroupLength()
	{
		int size = 0;
		size += this.Payload.GetSize();
		return size;
	}

	public override string ToString()
	{
		string __str = "";
		__str += "{";
		__str += StringLookup.GetString(20068);
		__str += this.Payload.ToString();
		__str += "}";
		return __str;
	}

}

/// <summary>
/// Fixed six bytes, big-endian: a four-byte long identifier then a two-byte short identifier.
/// </summary>
public class IdentifierPair : IGroupSerializer
{
	private uint _longIdentifier;
	private ushort _shortIdentifier;

	public uint LongIdentifier
	{
		get { return this._longIdentifier; }
		set { this._longIdentifier = value; }
	}

	public ushort ShortIdentifier
	{
		get { return this._shortIdentifier; }
		set { this._shortIdentifier = value; }
	}

	public IdentifierPair()
	{

	}

	public IdentifierPair(uint __longIdentifier, ushort __shortIdentifier)
	{
		this._longIdentifier = __longIdentifier;
		this._shortIdentifier = __shortIdentifier;
	}

	/// <summary>
	/// Serialize IdentifierPair
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] tmp = new byte[this.GroupLength()];
		this.WriteGroup(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize IdentifierPair to buffer
	/// </summary>
	public int WriteGroup(byte[] buffer, int offset)
	{
		// The order, long then short, must match ReadGroup and the six counted in GroupLength.
		offset = BigEndianCodec.WriteUInt32(buffer, offset, this.LongIdentifier);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, this.ShortIdentifier);
		return offset;
	}

	/// <summary>
	/// Deserialize IdentifierPair from buffer
	/// </summary>
	public static IdentifierPair FromBytes(byte[] buffer)
	{
		return IdentifierPair.FromBytesAt(buffer, 0);
	}

	/// <summary>
	/// Deserialize IdentifierPair from buffer
	/// </summary>
	public static IdentifierPair FromBytesAt(byte[] buffer, int offset)
	{
		var obj = new IdentifierPair();
		obj.ReadGroup(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize IdentifierPair from buffer
	/// </summary>
	public int ReadGroup(byte[] buffer, int offset)
	{
		// Needs six bytes from offset; the codec's own bounds handling applies when fewer remain.
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this._longIdentifier);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out this._shortIdentifier);
		return offset;
	}

	/// <summary>
	/// Get the size of IdentifierPair
	/// </summary>
	public int GroupLength()
	{
		// For example, 4 for the uint plus 2 for the ushort gives 6, whatever the values.
		int size = 0;
		size += 4;
		size += 2;
		return size;
	}

	public override string ToString()
	{
		string __str = "";
		__str += "{";
		__str += StringLookup.GetString(20068);
		// The format strings come from the lookup table, so the numeric text form depends on those
		// entries.
		__str = __str + StringLookup.GetString(23326) + this.LongIdentifier.ToString(StringLookup.GetString(23549));
		__str += ",";
		__str += StringLookup.GetString(17819);
		__str = __str + StringLookup.GetString(23326) + this.ShortIdentifier.ToString(StringLookup.GetString(23325));
		__str += "}";
		return __str;
	}

}

/// <summary>
/// Two-byte big-endian value. This class has WriteTo, ReadFrom and GetSize but does not declare
/// IGroupSerializer.
/// </summary>
public class ShortValuePayload
{
	private ushort _shortValue;

	public ushort ShortValue
	{
		get { return this._shortValue; }
		set { this._shortValue = value; }
	}

	public ShortValuePayload()
	{

	}

	public ShortValuePayload(ushort __shortValue)
	{
		this._shortValue = __shortValue;
	}

	/// <summary>
	/// Serialize ShortValuePayload
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] tmp = new byte[this.GetSize()];
		this.WriteTo(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize ShortValuePayload to buffer
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(buffer, offset, this.ShortValue);
		return offset;
	}

	/// <summary>
	/// Deserialize ShortValuePayload from buffer
	/// </summary>
	public static ShortValuePayload FromBytes(byte[] buffer)
	{
		return ShortValuePayload.FromBytesAt(buffer, 0);
	}

	/// <summary>
	/// Deserialize ShortValuePayload from buffer
	/// </summary>
	public static ShortValuePayload FromBytesAt(byte[] buffer, int offset)
	{
		var obj = new ShortValuePayload();
		obj.ReadFrom(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize ShortValuePayload from buffer
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		// Reads exactly two bytes; the returned offset is offset + 2.
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out this._shortValue);
		return offset;
	}

	/// <summary>
	/// Get the size of ShortValuePayload
	/// </summary>
	public int GetSize()
	{
		int size = 0;
		size += 2;
		return size;
	}

	public override string ToString()
	{
		string __str = "";
		__str += "{";
		__str += StringLookup.GetString(95993);
		__str = __str + StringLookup.GetString(23326) + this.ShortValue.ToString(StringLookup.GetString(23325));
		__str += "}";
		return __str;
	}

}
