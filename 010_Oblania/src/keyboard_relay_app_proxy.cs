using System;
using System.Linq;

/// <summary>
/// nodelib_make_controller_ack_jni_request
/// </summary>
public class ObjectIdMessage : IBufferCodec
{
	/// <summary>
	/// Number of bytes in objectId.
	/// </summary>
	public const uint ObjectIdLength = 16;
	
	
	// Data
	
	private byte[] objectId;



	// Accessors
	
	/// <summary>
	/// UUID portion of object ID. 16 bytes.
	/// </summary>
	public byte[] ObjectId
	{
		// Returns the stored array itself, not a copy. Writes through it change the message.
		get { return objectId; }
		set { objectId = value; }
	}



	// Constructors
	
	public ObjectIdMessage()
	{
		// Sixteen zero bytes, ready to be filled by Deserialize.
		objectId = new byte[16];
	}
	
	public ObjectIdMessage(byte[] objectId)
	{
		// Keeps the given array reference as is. Serialize and Deserialize index exactly 16
		// elements, so a shorter array throws and a longer one is only partly used.
		this.objectId = objectId;
	}
	
	// Methods

	/// <summary>
	/// Convert the object to a byte array.
	/// </summary>
	public byte[] ToBytes()
	{
		// The buffer is sized by SerialLength, always 16 bytes, so Serialize fills it exactly.
		byte[] data = new byte[SerialLength()];
		Serialize(data, 0);
		return data;
	}
	
	/// <summary>
	/// Serializes the object into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public int Serialize(byte[] buffer, int index)
	{
		// Fixed 16 bytes with no length prefix. Offset 0 of ObjectId goes to buffer[index].
		for (int i = 0; i < 16; ++i)
		{
			index = PrimitiveCodec.WriteByte(buffer, index, ObjectId[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Deserializes a byte array into the object.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static ObjectIdMessage FromBytes(byte[] msg)
	{
		return FromBytesAt(msg, 0);
	}
	
	/// <summary>
	/// Deserializes a byte array into the object from a specified index.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <param name="offset">The byte index at which to begin deserialization.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static ObjectIdMessage FromBytesAt(byte[] msg, int offset)
	{
	  // Uses the default constructor so that Deserialize has a 16-byte array to write into.
	  ObjectIdMessage data = new ObjectIdMessage();
	  data.Deserialize(msg, offset);
	  return data;
	}
	
	/// <summary>
	/// Deserializes a byte array containing a nodelib_make_controller_ack_jni_request.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public int Deserialize(byte[] buffer, int index)
	{
		// Overwrites the current objectId array in place. Callers holding that array see the new
		// bytes.
		for (int i = 0; i < 16; ++i)
		{
			index = PrimitiveCodec.ReadByte(buffer, index, out objectId[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized nodelib_make_controller_ack_jni_request.
	/// </summary>
	/// <returns>Serialized size in bytes of nodelib_make_controller_ack_jni_request.</returns>
	public int SerialLength()
	{
		int size = 0;
		// Constant size. There is no length field on the wire.
		size += 16; // uint8 objectId[16]
		return size;
	}
	
	/// <summary>
	/// Diagnostic form, for example "{objectId: [0x01, 0x02, ...]}\n", with 16 two-digit hex
	/// entries.
	/// </summary>
	public override string ToString()
	{
		string retStr = "{";
		// uint8 objectId[16]
		retStr += "objectId: ";
		string tabStr = "[";
		for (int i = 0; i < 16; ++i)
		{
			retStr += tabStr;
			retStr += ("0x" + ObjectId[i].ToString("x2"));
			tabStr = ", ";
		}
		retStr += "]";
		retStr += "}\n";
		return retStr;
	}
} // class ObjectIdMessage


/// <summary>
/// nodelib_webrequest_jni_request
/// </summary>
public class JsonRequest : IBufferCodec
{
	/// <summary>
	/// Number of bytes in jsonRequest.
	/// </summary>
	public const uint MaxJsonLength = 2048;
	
	
	// Data
	
	private ushort length;
	/// <summary>
	/// Only the first Length bytes, and at most 2048, are on the wire. Bytes after that in the
	/// array are ignored.
	/// </summary>
	private byte[] jsonString;



	// Accessors
	
	/// <summary>
	/// Length of jsonRequest.
	/// </summary>
	public ushort Length
	{
		get { return length; }
		set { length = value; }
	}
	
	/// <summary>
	/// Contents of JSON. Variable length from 0 to 2048 bytes.
	/// </summary>
	public byte[] JsonString
	{
		get { return jsonString; }
		set { jsonString = value; }
	}



	// Constructors
	
	public JsonRequest()
	{
		// Capacity equals MaxJsonLength, so Deserialize can store up to 2048 bytes. Length starts
		// at 0.
		jsonString = new byte[2048];
	}
	
	public JsonRequest(ushort length, byte[] jsonString)
	{
		this.length = length;
		// Keeps the given array reference. It must hold at least min(length, 2048) bytes for
		// Serialize to succeed.
		this.jsonString = jsonString;
	}
	
	// Methods

	/// <summary>
	/// Convert the object to a byte array.
	/// </summary>
	public byte[] ToBytes()
	{
		// SerialLength caps the payload at 2048. With Length = 10 the array is 12 bytes.
		byte[] data = new byte[SerialLength()];
		Serialize(data, 0);
		return data;
	}
	
	/// <summary>
	/// Serializes the object into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public int Serialize(byte[] buffer, int index)
	{
		// The two-byte length prefix is written exactly as stored, even above 2048. The payload
		// loop below stops at 2048, so the prefix can then exceed the bytes that follow.
		index = PrimitiveCodec.WriteUInt16(buffer, index, Length);
		// Writes min(Length, 2048) payload bytes. Length = 5 gives 2 + 5 = 7 bytes total.
		for (int i = 0; i < Length && i < 2048; ++i)
		{
			index = PrimitiveCodec.WriteByte(buffer, index, JsonString[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Deserializes a byte array into the object.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static JsonRequest FromBytes(byte[] msg)
	{
		return FromBytesAt(msg, 0);
	}
	
	/// <summary>
	/// Deserializes a byte array into the object from a specified index.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <param name="offset">The byte index at which to begin deserialization.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static JsonRequest FromBytesAt(byte[] msg, int offset)
	{
	  // The default constructor supplies the 2048-byte array that Deserialize fills.
	  JsonRequest data = new JsonRequest();
	  data.Deserialize(msg, offset);
	  return data;
	}
	
	/// <summary>
	/// Deserializes a byte array containing a nodelib_webrequest_jni_request.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public int Deserialize(byte[] buffer, int index)
	{
		// The prefix is read first and stored in length before any payload bytes are consumed.
		index = PrimitiveCodec.ReadUInt16(buffer, index, out length);
		// Consumes min(length, 2048) bytes. The returned index points just past them, and the
		// buffer must contain them all.
		for (int i = 0; i < Length && i < 2048; ++i)
		{
			index = PrimitiveCodec.ReadByte(buffer, index, out jsonString[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized nodelib_webrequest_jni_request.
	/// </summary>
	/// <returns>Serialized size in bytes of nodelib_webrequest_jni_request.</returns>
	public int SerialLength()
	{
		int size = 0;
		size += 2; // uint16 jsonRequestLen
		// Matches the byte count that Serialize writes. Length = 3000 gives 2 + 2048 = 2050.
		size += (int)Math.Min(Length, MaxJsonLength); // uint8 jsonRequest[2048]
		return size;
	}
	
	/// <summary>
	/// Lists Length bytes in hex, not the JSON text. Length is printed as four hex digits, so 10
	/// becomes 0x000a.
	/// </summary>
	public override string ToString()
	{
		string retStr = "{";
		// uint16 jsonRequestLen
		retStr += "length: ";
		retStr += ("0x" + Length.ToString("x4"));
		retStr += ", ";
		// uint8 jsonRequest[2048]
		retStr += "json_string: ";
		string tabStr = "[";
		// The loop runs to Length with no 2048 cap, so JsonString must hold at least Length bytes.
		for (int i = 0; i < Length; ++i)
		{
			retStr += tabStr;
			retStr += ("0x" + JsonString[i].ToString("x2"));
			tabStr = ", ";
		}
		retStr += "]";
		retStr += "}\n";
		return retStr;
	}
} // class JsonRequest


/// <summary>
/// nodelib_wsauth_jni_request
/// </summary>
public class JsonReply : IBufferCodec
{
	/// <summary>
	/// Number of bytes in authString.
	/// </summary>
	public const uint MaxReplyJsonLength = 2048;
	
	
	// Data
	
	private ushort length;
	/// <summary>
	/// Payload bytes, of which only the first min(Length, 2048) are serialized.
	/// </summary>
	private byte[] body;



	// Accessors
	
	/// <summary>
	/// Length of authString.
	/// </summary>
	public ushort Length
	{
		get { return length; }
		set { length = value; }
	}
	
	/// <summary>
	/// Contents of auth string. Variable length from 0 to 2048 bytes.
	/// </summary>
	public byte[] Body
	{
		get { return body; }
		set { body = value; }
	}



	// Constructors
	
	public JsonReply()
	{
		// Capacity equals MaxReplyJsonLength, which Deserialize relies on.
		body = new byte[2048];
	}
	
	public JsonReply(ushort length, byte[] body)
	{
		this.length = length;
		// Stores the caller's array reference without copying it.
		this.body = body;
	}
	
	// Methods

	/// <summary>
	/// Convert the object to a byte array.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] data = new byte[SerialLength()];
		Serialize(data, 0);
		return data;
	}
	
	/// <summary>
	/// Serializes the object into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public int Serialize(byte[] buffer, int index)
	{
		// Same layout as JsonRequest: a two-byte length prefix, then the body bytes.
		index = PrimitiveCodec.WriteUInt16(buffer, index, Length);
		// Stops at 2048 even if Length is larger.
		for (int i = 0; i < Length && i < 2048; ++i)
		{
			index = PrimitiveCodec.WriteByte(buffer, index, Body[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Deserializes a byte array into the object.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static JsonReply FromBytes(byte[] msg)
	{
		return FromBytesAt(msg, 0);
	}
	
	/// <summary>
	/// Deserializes a byte array into the object from a specified index.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <param name="offset">The byte index at which to begin deserialization.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static JsonReply FromBytesAt(byte[] msg, int offset)
	{
	  JsonReply data = new JsonReply();
	  data.Deserialize(msg, offset);
	  return data;
	}
	
	/// <summary>
	/// Deserializes a byte array containing a nodelib_wsauth_jni_request.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public int Deserialize(byte[] buffer, int index)
	{
		// Reads the prefix into length, then at most 2048 body bytes.
		index = PrimitiveCodec.ReadUInt16(buffer, index, out length);
		for (int i = 0; i < Length && i < 2048; ++i)
		{
			index = PrimitiveCodec.ReadByte(buffer, index, out body[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized nodelib_wsauth_jni_request.
	/// </summary>
	/// <returns>Serialized size in bytes of nodelib_wsauth_jni_request.</returns>
	public int SerialLength()
	{
		int size = 0;
		size += 2; // uint16 authStringLen
		// Matches Serialize. Length = 100 gives 102 bytes.
		size += (int)Math.Min(Length, MaxReplyJsonLength); // uint8 authString[2048]
		return size;
	}
	
	public override string ToString()
	{
		string retStr = "{";
		// uint16 authStringLen
		retStr += "length: ";
		retStr += ("0x" + Length.ToString("x4"));
		retStr += ", ";
		// uint8 authString[2048]
		retStr += "json_string: ";
		string tabStr = "[";
		// Enumerates Length entries from Body, capped at 2048 like Deserialize.
		for (int i = 0; i < Length && i < 2048; ++i)
		{
			retStr += tabStr;
			retStr += ("0x" + Body[i].ToString("x2"));
			tabStr = ", ";
		}
		retStr += "]";
		retStr += "}\n";
		return retStr;
	}
} // class JsonReply


/// <summary>
/// nodelib_websocket_observer_add_jni_request
/// </summary>
public class WebSocketAuthRequest : IBufferCodec
{
	/// <summary>
	/// Number of bytes in authString.
	/// </summary>
	public const uint MaxAuthStringLength = 1024;
	
	
	// Data
	
	private EnumCodec.WebSocketObserverV2RegType regMask;
	private ushort authStringLength;
	/// <summary>
	/// Capacity is 1024, which is smaller than the 2048 used by the JSON messages.
	/// </summary>
	private byte[] authString;



	// Accessors
	
	public EnumCodec.WebSocketObserverV2RegType RegMask
	{
		get { return regMask; }
		set { regMask = value; }
	}
	
	/// <summary>
	/// Length of authString.
	/// </summary>
	public ushort AuthStringLength
	{
		get { return authStringLength; }
		set { authStringLength = value; }
	}
	
	/// <summary>
	/// Contents of auth string. Variable length from 0 to 1024 bytes.
	/// </summary>
	public byte[] AuthString
	{
		get { return authString; }
		set { authString = value; }
	}



	// Constructors
	
	public WebSocketAuthRequest()
	{
		// Sized to MaxAuthStringLength so that Deserialize can fill up to 1024 bytes.
		authString = new byte[1024];
	}
	
	public WebSocketAuthRequest(EnumCodec.WebSocketObserverV2RegType regMask, ushort authStringLength, byte[] authString)
	{
		this.regMask = regMask;
		this.authStringLength = authStringLength;
		// Keeps the given array reference. It needs at least min(authStringLength, 1024) bytes.
		this.authString = authString;
	}
	
	// Methods

	/// <summary>
	/// Convert the object to a byte array.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] data = new byte[SerialLength()];
		Serialize(data, 0);
		return data;
	}
	
	/// <summary>
	/// Serializes the object into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public int Serialize(byte[] buffer, int index)
	{
		// Field order is reg mask, length prefix, then auth bytes. Deserialize reads them in the
		// same order, so reordering breaks the format.
		index = EnumCodec.WriteWebSocketObserverV2RegType(buffer, index, RegMask);
		index = PrimitiveCodec.WriteUInt16(buffer, index, AuthStringLength);
		// Writes at most 1024 bytes, although the prefix carries AuthStringLength unchanged.
		for (int i = 0; i < AuthStringLength && i < 1024; ++i)
		{
			index = PrimitiveCodec.WriteByte(buffer, index, AuthString[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Deserializes a byte array into the object.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static WebSocketAuthRequest FromBytes(byte[] msg)
	{
		return FromBytesAt(msg, 0);
	}
	
	/// <summary>
	/// Deserializes a byte array into the object from a specified index.
	/// </summary>
	/// <param name="msg">The byte array containing the serialized data.</param>
	/// <param name="offset">The byte index at which to begin deserialization.</param>
	/// <returns>Returns the deserialized object.</returns>
	public static WebSocketAuthRequest FromBytesAt(byte[] msg, int offset)
	{
	  WebSocketAuthRequest data = new WebSocketAuthRequest();
	  data.Deserialize(msg, offset);
	  return data;
	}
	
	/// <summary>
	/// Deserializes a byte array containing a nodelib_websocket_observer_add_jni_request.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public int Deserialize(byte[] buffer, int index)
	{
		// The mask must be read before the length so that the offsets line up with Serialize.
		index = EnumCodec.ReadWebSocketObserverV2RegType(buffer, index, out regMask);
		index = PrimitiveCodec.ReadUInt16(buffer, index, out authStringLength);
		// Consumes min(authStringLength, 1024) bytes into the preallocated array.
		for (int i = 0; i < AuthStringLength && i < 1024; ++i)
		{
			index = PrimitiveCodec.ReadByte(buffer, index, out authString[i]);
		}
		return index;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized nodelib_websocket_observer_add_jni_request.
	/// </summary>
	/// <returns>Serialized size in bytes of nodelib_websocket_observer_add_jni_request.</returns>
	public int SerialLength()
	{
		int size = 0;
		// The mask width is taken from EnumCodec, so the total size follows whatever that codec
		// writes.
		size += EnumCodec.WebSocketObserverV2RegTypeSize(RegMask); // WebSocketObserverV2RegType observer
		size += 2; // uint16 authStringLen
		// Capped at 1024 to match Serialize. With AuthStringLength = 20 the total is mask size + 2
		// + 20.
		size += (int)Math.Min(AuthStringLength, MaxAuthStringLength); // uint8 authString[1024]
		return size;
	}
	
	public override string ToString()
	{
		string retStr = "{";
		// WebSocketObserverV2RegType observer
		retStr += "reg_mask: ";
		// Uses the enum's ToString, so the mask prints as member names or a number rather than
		// hex.
		retStr += (RegMask.ToString());
		retStr += ", ";
		// uint16 authStringLen
		retStr += "auth_string_length: ";
		retStr += ("0x" + AuthStringLength.ToString("x4"));
		retStr += ", ";
		// uint8 authString[1024]
		retStr += "auth_string: ";
		string tabStr = "[";
		// Loops to AuthStringLength without the 1024 cap, so AuthString must hold that many bytes.
		for (int i = 0; i < AuthStringLength; ++i)
		{
			retStr += tabStr;
			retStr += ("0x" + AuthString[i].ToString("x2"));
			tabStr = ", ";
		}
		retStr += "]";
		retStr += "}\n";
		return retStr;
	}
} // class WebSocketAuthRequest
