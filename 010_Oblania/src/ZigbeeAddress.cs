/*
 * Holds a Zigbee address as a type tag plus one of six payload objects, and encodes it to and from
 * a byte buffer. The tag selects the active payload. WriteGroup, ReadGroup, GroupLength and
 * ToString each handle the tag first and then switch on it to touch only that payload. These four
 * switches must stay in step, or Serialize's buffer, sized by GroupLength, will not match what
 * WriteGroup writes. Deserialize builds an instance with the default constructor, which allocates
 * every payload, so ReadGroup can fill whichever one the tag names.
 */
using System.Linq;

public class ZigbeeAddress : IGroupSerializer
{
	/// <summary>
	/// Decides which single payload field is live; encoding, sizing and printing ignore the other
	/// payload fields.
	/// </summary>
	private EnumCodec.ZigbeeAddressType _addressType;
	private UShortPair2 _interpanShort;
	private WordAndAddress _interpanLong;
	private WordValue2 _networkedShort;
	private EuiAddress _networkedLong;
	private ByteValue7 _networkedBoadcast;
	private WordAndAddress _encryptedInterpanLong;

	public EnumCodec.ZigbeeAddressType AddressType
	{
		get { return this._addressType; }
		set { this._addressType = value; }
	}

	public UShortPair2 InterpanShort
	{
		get { return this._interpanShort; }
		set { this._interpanShort = value; }
	}

	public WordAndAddress InterpanLong
	{
		get { return this._interpanLong; }
		set { this._interpanLong = value; }
	}

	public WordValue2 NetworkedShort
	{
		get { return this._networkedShort; }
		set { this._networkedShort = value; }
	}

	public EuiAddress NetworkedLong
	{
		get { return this._networkedLong; }
		set { this._networkedLong = value; }
	}

	public ByteValue7 Broadcast
	{
		get { return this._networkedBoadcast; }
		set { this._networkedBoadcast = value; }
	}

	public WordAndAddress EncryptedInterpanLong
	{
		get { return this._encryptedInterpanLong; }
		set { this._encryptedInterpanLong = value; }
	}

	/// <summary>
	/// Allocates every payload so that ReadGroup can read into whichever branch the decoded tag
	/// names; AddressType keeps its default enum value.
	/// </summary>
	public ZigbeeAddress()
	{
		this._networkedShort = new WordValue2();
		this._networkedLong = new EuiAddress();
		this._interpanShort = new UShortPair2();
		this._interpanLong = new WordAndAddress();
		this._networkedBoadcast = new ByteValue7();
		this._encryptedInterpanLong = new WordAndAddress();
	}

	/// <summary>
	/// Each typed constructor sets only the tag and one payload and leaves the other payload fields
	/// null. The tag passed must therefore name the payload passed, or the switches will reach a
	/// null field.
	/// </summary>
	public ZigbeeAddress(EnumCodec.ZigbeeAddressType __addressType, WordValue2 __networkedShort)
	{
		this._addressType = __addressType;
		this._networkedShort = __networkedShort;
	}

	public ZigbeeAddress(EnumCodec.ZigbeeAddressType __addressType, EuiAddress __networkedLong)
	{
		this._addressType = __addressType;
		this._networkedLong = __networkedLong;
	}

	public ZigbeeAddress(EnumCodec.ZigbeeAddressType __addressType, UShortPair2 __interpanShort)
	{
		this._addressType = __addressType;
		this._interpanShort = __interpanShort;
	}

	public ZigbeeAddress(EnumCodec.ZigbeeAddressType __addressType, WordAndAddress __interpanLong)
	{
		this._addressType = __addressType;
		this._interpanLong = __interpanLong;
	}

	public ZigbeeAddress(EnumCodec.ZigbeeAddressType __addressType, ByteValue7 __networkedBroadcast)
	{
		this._addressType = __addressType;
		this._networkedBoadcast = __networkedBroadcast;
	}

	/// <summary>
	/// Serialize ZigbeeAddress
	/// </summary>
	public byte[] Serialize()
	{
		// GroupLength and WriteGroup switch on the same tag, so the array is sized for the tag
		// bytes plus the chosen payload. For example, a NetworkedShort address takes the tag size
		// plus NetworkedShort.GetSize().
		byte[] tmp = new byte[this.GroupLength()];
		this.WriteGroup(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize ZigbeeAddress to buffer
	/// </summary>
	public int WriteGroup(byte[] buffer, int offset)
	{
		// The tag is written before the payload so that a reader can choose the payload class
		// before decoding it.
		offset = EnumCodec.WriteZigbeeAddressType(buffer, offset, this.AddressType);
		switch(this.AddressType)
		{
			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
			offset = this.NetworkedShort.WriteTo(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
			offset = this.NetworkedLong.WriteTo(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
			offset = this.InterpanShort.WriteTo(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
			offset = this.InterpanLong.WriteTo(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
			offset = this.Broadcast.WriteTo(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
			offset = this.EncryptedInterpanLong.WriteTo(buffer, offset);
			break;
		}

		// A tag matching no case writes only the tag and returns the offset just past it.
		return offset;
	}

	/// <summary>
	/// Deserialize ZigbeeAddress from buffer
	/// </summary>
	public static ZigbeeAddress Deserialize(byte[] buffer)
	{
		return ZigbeeAddress.Deserialize(buffer, 0);
	}

	/// <summary>
	/// Deserialize ZigbeeAddress from buffer
	/// </summary>
	public static ZigbeeAddress Deserialize(byte[] buffer, int offset)
	{
		// Uses the parameterless constructor because ReadGroup reads into an existing payload
		// object rather than creating one. The end offset from ReadGroup is dropped, so callers
		// that need it should call ReadGroup directly.
		var obj = new ZigbeeAddress();
		obj.ReadGroup(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize ZigbeeAddress from buffer
	/// </summary>
	public int ReadGroup(byte[] buffer, int offset)
	{
		// Reads the tag into the field first, because the switch below depends on the decoded
		// value, not the previous one.
		offset = EnumCodec.ReadZigbeeAddressType(buffer, offset, out this._addressType);
		switch(this.AddressType)
		{
			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
			offset = this.NetworkedShort.ReadFrom(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
			offset = this.NetworkedLong.ReadFrom(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
			offset = this.InterpanShort.ReadFrom(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
			offset = this.InterpanLong.ReadFrom(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
			offset = this.Broadcast.ReadFrom(buffer, offset);
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
			offset = this.EncryptedInterpanLong.ReadFrom(buffer, offset);
			break;
		}

		// Returns the offset after the tag and the payload, so an enclosing reader can continue
		// from there.
		return offset;
	}

	/// <summary>
	/// Get the size of ZigbeeAddress
	/// </summary>
	public int GroupLength()
	{
		int size = 0;
		// The tag size comes from EnumCodec for the current value, and then the active payload's
		// size is added; an unmatched tag counts only the tag.
		size += EnumCodec.SizeOfZigbeeAddressType(this.AddressType);
		switch(this.AddressType)
		{
			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
			size += this.NetworkedShort.GetSize();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
			size += this.NetworkedLong.GetSize();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
			size += this.InterpanShort.GetSize();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
			size += this.InterpanLong.GetSize();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
			size += this.Broadcast.GetSize();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
			size += this.EncryptedInterpanLong.GetSize();
			break;

		}

		return size;
	}

	/// <summary>
	/// Prints the tag and then only the active payload, under a label chosen by the switch.
	/// </summary>
	public override string ToString()
	{
		string __str = "";
		__str += "{AddressType:";
		__str += this.AddressType.ToString();
		__str += ",";
		switch(this.AddressType)
		{
			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
			__str += "NetworkedShort:";
			__str += this.NetworkedShort.ToString();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
			__str += "NetworkedLong:";
			__str += this.NetworkedLong.ToString();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
			__str += "InterpanShort:";
			__str += this.InterpanShort.ToString();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
			__str += "InterpanLong:";
			__str += this.InterpanLong.ToString();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
			__str += "NetworkedBoadcast:";
			__str += this.Broadcast.ToString();
			break;

			case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
			__str += "EncryptedInterpanLong:";
			__str += this.EncryptedInterpanLong.ToString();
			break;

		}
		__str += "}";
		return __str;
	}

}
