using System;

using Oblania;
using Oblania.Generated;

/// <summary>
/// Wire form is a big-endian 16-bit packet id, then the interface header, then the data packet,
/// with no length prefix; readers must know the layout to split it.
/// </summary>
public class SendPacket : IPayloadSerializer {
	private ushort packetId;
	private InterfacePayload header;
	private DataPacket2 payload;
	public ushort PacketId {
		get { return packetId; }
		set { packetId = value;
		}
	}
	public InterfacePayload Header
	{
		get { return header; }
		set { header = value; }
	}
	public DataPacket2 Payload {
		get { return payload; }
		set { payload = value; }
	}
	/// <summary>
	/// Creates empty parts so Parse can fill them in place through ReadPayload.
	/// </summary>
	public SendPacket() {
		header = new InterfacePayload();
		payload = new DataPacket2();
	}
	/// <summary>
	/// The given parts are kept as references and not copied.
	/// </summary>
	public SendPacket(ushort packetId, InterfacePayload header, DataPacket2 payload) {
		this.packetId = packetId;
		this.header = header;
		this.payload = payload;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[PayloadLength()];
		WritePayload(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WritePayload(byte[] buffer, int offset) {
		// pack
		offset = BigEndianCodec.WriteUInt16(buffer, offset, PacketId);
		offset = Header.WriteTo(buffer, offset);
		offset = Payload.serialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static SendPacket Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static SendPacket Parse(byte[] data, int offset) {
		SendPacket retval = new SendPacket();
		retval.ReadPayload(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadPayload(byte[] buffer, int offset) {
		// unpack
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out packetId);
		offset = Header.ReadFrom(buffer, offset);
		offset = Payload.deserialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int PayloadLength() {
		int retval = 0; // Initialize to 0
		retval += 2; // ushort
		retval += header.GetSerializedLength();
		retval += payload.serialLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85706);
		retval = retval + StringLookup.GetString(23326) + PacketId.ToString(StringLookup.GetString(23325));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85680);
		retval += header.ToString();
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(30354);
		retval += payload.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// Wire form is a big-endian 16-bit packet id followed by the status block.
/// </summary>
public class PacketStatus : IPayloadSerializer {
	private ushort packetId;
	private Oblania.Generated.OblaniaStatus status;
	public ushort PacketId {
		get { return packetId; }
		set { packetId = value;
		}
	}
	public Oblania.Generated.OblaniaStatus Status {
		get { return status; }
		set { status = value;
		}
	}
	/// <summary>
	/// Status is created up front so ReadPayload can deserialize into it.
	/// </summary>
	public PacketStatus() {
		status = new Oblania.Generated.OblaniaStatus();
	}
	public PacketStatus(ushort packetId, Oblania.Generated.OblaniaStatus status) {
		this.packetId = packetId;
		this.status = status;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[PayloadLength()];
		WritePayload(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WritePayload(byte[] buffer, int offset) {
		// pack
		offset = BigEndianCodec.WriteUInt16(buffer, offset, PacketId);
		offset = Status.serialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static PacketStatus Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static PacketStatus Parse(byte[] data, int offset) {
		PacketStatus retval = new PacketStatus();
		retval.ReadPayload(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadPayload(byte[] buffer, int offset) {
		// unpack
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out packetId);
		offset = Status.deserialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int PayloadLength() {
		int retval = 0; // Initialize to 0
		retval += 2; // ushort
		retval += Status.serialLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85706);
		retval = retval + StringLookup.GetString(23326) + PacketId.ToString(StringLookup.GetString(23325));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(22354);
		retval += Status.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// Wire form is an opcode followed by the body; the opcode alone decides which body type
/// Deserialize builds.
/// </summary>
public class LinkMessage {
	private EnumCodec.LinkOpcode opcode;
	private IPayloadSerializer body;
	public EnumCodec.LinkOpcode Opcode {
		get { return opcode; }
		set { opcode = value;
			}
	}
	public IPayloadSerializer Body {
		get { return body; }
		set { body = value;
		}
	}
	/// <summary>
	/// These views return null when the body is of another type instead of throwing.
	/// </summary>
	public SendPacket AsSendPacket {
		get { return body as SendPacket; }
	}
	public StatePacket AsPacketReceived {
		get { return body as StatePacket; }
	}
	public PacketStatus AsPacketStatus {
		get { return body as PacketStatus; }
	}
	public LinkMessage()
	{
	}
	public LinkMessage(EnumCodec.LinkOpcode opcode, IPayloadSerializer body) {
		this.opcode = opcode;
		this.body = body;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[GetSerializedLength()];
		Serialize(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int Serialize(byte[] buffer, int offset) {
		// pack
		offset = EnumCodec.WriteLinkOpcode(buffer, offset, Opcode);
		// Requires Body to be set; a LinkMessage built with the parameterless constructor has no
		// body until one is assigned or parsed.
		offset = Body.WritePayload(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static LinkMessage Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static LinkMessage Parse(byte[] data, int offset) {
		LinkMessage retval = new LinkMessage();
		retval.Deserialize(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int Deserialize(byte[] buffer, int offset) {
		// unpack
		offset = EnumCodec.ReadLinkOpcode(buffer, offset, out opcode);
		// An opcode outside these three leaves the body untouched, and nothing beyond the opcode
		// is consumed, so the returned offset points just past the opcode.
		switch (Opcode)
		{
			case EnumCodec.LinkOpcode.kLinkOpcode_SendPacket:
				// A fresh body of the matching type is created before reading, so a message reused
				// for parsing never keeps a body of the wrong type.
				body = new SendPacket();
				offset = Body.ReadPayload(buffer, offset);
				break;
			case EnumCodec.LinkOpcode.kLinkOpcode_PacketReceived:
				body = new StatePacket();
				offset = Body.ReadPayload(buffer, offset);
				break;
			case EnumCodec.LinkOpcode.kLinkOpcode_PacketStatus:
				body = new PacketStatus();
				offset = Body.ReadPayload(buffer, offset);
				break;
		}
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int GetSerializedLength() {
		int retval = 0; // Initialize to 0
		retval += EnumCodec.GetLinkOpcodeSize(Opcode);
		// Needs a body as well, so a length cannot be computed for an empty message.
		retval += Body.PayloadLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(23612);
		retval += Opcode.ToString();
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85666);
		retval += Body.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}

/// <summary>
/// Holds only a constant; the instance carries no state.
/// </summary>
public class LinkLimits {
	public const int DefaultLimit = 60;
	public LinkLimits() {}
}
/// <summary>
/// Two big-endian 16-bit values, low then high, always 4 bytes; nothing here checks that low does
/// not exceed high.
/// </summary>
public class ValueRange : IRowSerializer {
	private ushort lowValue;
	private ushort highValue;
	public ushort LowValue {
		get { return lowValue; }
		set { lowValue = value;
		}
	}
	public ushort HighValue {
		get { return highValue; }
		set { highValue = value;
		}
	}
	public ValueRange() {}
	public ValueRange(ushort lowValue, ushort highValue) {
		this.lowValue = lowValue;
		this.highValue = highValue;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[RowLength()];
		WriteRow(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WriteRow(byte[] buffer, int offset) {
		// pack
		offset = BigEndianCodec.WriteUInt16(buffer, offset, LowValue);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, HighValue);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static ValueRange Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static ValueRange Parse(byte[] data, int offset) {
		ValueRange retval = new ValueRange();
		retval.ReadRow(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadRow(byte[] buffer, int offset) {
		// unpack
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out lowValue);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out highValue);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int RowLength() {
		int retval = 0; // Initialize to 0
		retval += 2; // ushort
		retval += 2; // ushort
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85653);
		retval = retval + StringLookup.GetString(23326) + LowValue.ToString(StringLookup.GetString(23325));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85636);
		retval = retval + StringLookup.GetString(23326) + HighValue.ToString(StringLookup.GetString(23325));
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// Wire form is the frame header immediately followed by the link message, with no separator.
/// </summary>
public class LinkEnvelope : IRowSerializer {
	private SerialFrameHeader header;
	private LinkMessage message;
	public SerialFrameHeader Header {
		get { return header; }
		set { header = value;
		}
	}
	public LinkMessage Message {
		get { return message; }
		set { message = value;
		}
	}
	/// <summary>
	/// Both parts are created so ReadRow can fill them in place; the inner message still has no
	/// body until parsed.
	/// </summary>
	public LinkEnvelope() {
		header = new SerialFrameHeader();
		message = new LinkMessage();
	}
	public LinkEnvelope(SerialFrameHeader header, LinkMessage message) {
		this.header = header;
		this.message = message;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[RowLength()];
		WriteRow(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WriteRow(byte[] buffer, int offset) {
		// pack
		offset = Header.WriteTo(buffer, offset);
		offset = Message.Serialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static LinkEnvelope Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static LinkEnvelope Parse(byte[] data, int offset) {
		LinkEnvelope retval = new LinkEnvelope();
		retval.ReadRow(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadRow(byte[] buffer, int offset) {
		// unpack
		offset = Header.ReadFrom(buffer, offset);
		offset = Message.Deserialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int RowLength() {
		int retval = 0; // Initialize to 0
		retval += Header.GetSerializedLength();
		retval += Message.GetSerializedLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85873);
		retval += Header.ToString();
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85856);
		retval += Message.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// Adds no bytes of its own, so its wire form is identical to the bare link message.
/// </summary>
public class WrappedLinkMessage : IRowSerializer {
	private LinkMessage message;
	public LinkMessage Message {
		get { return message; }
		set { message = value;
		}
	}
	public WrappedLinkMessage() {
		message = new LinkMessage();
	}
	public WrappedLinkMessage(LinkMessage message) {
		this.message = message;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[RowLength()];
		WriteRow(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WriteRow(byte[] buffer, int offset) {
		// pack
		offset = Message.Serialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static WrappedLinkMessage Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static WrappedLinkMessage Parse(byte[] data, int offset) {
		WrappedLinkMessage retval = new WrappedLinkMessage();
		retval.ReadRow(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadRow(byte[] buffer, int offset) {
		// unpack
		offset = Message.Deserialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int RowLength() {
		int retval = 0; // Initialize to 0
		retval += Message.GetSerializedLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85856);
		retval += Message.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// A verified-interpan options field precedes the message; its width comes from EnumCodec.
/// </summary>
public class VerifiedLinkMessage : IRowSerializer {
	private EnumCodec.TVerifiedInterpanOptions options;
	private LinkMessage message;
	public EnumCodec.TVerifiedInterpanOptions Options {
		get { return options; }
		set { options = value;
		}
	}
	public LinkMessage Message {
		get { return message; }
		set { message = value;
		}
	}
	public VerifiedLinkMessage()
	{
		message = new LinkMessage();
	}
	public VerifiedLinkMessage(EnumCodec.TVerifiedInterpanOptions options, LinkMessage message)
	{
		this.options = options;
		this.message = message;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[RowLength()];
		WriteRow(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WriteRow(byte[] buffer, int offset) {
		// pack
		offset = EnumCodec.WriteVerifiedInterpanOptions(buffer, offset, Options);
		offset = Message.Serialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static VerifiedLinkMessage Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static VerifiedLinkMessage Parse(byte[] data, int offset) {
		VerifiedLinkMessage retval = new VerifiedLinkMessage();
		retval.ReadRow(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadRow(byte[] buffer, int offset) {
		// unpack
		offset = EnumCodec.ReadVerifiedInterpanOptions(buffer, offset, out options);
		offset = Message.Deserialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int RowLength() {
		int retval = 0; // Initialize to 0
		retval += EnumCodec.GetVerifiedInterpanOptionsSize(Options);
		retval += Message.GetSerializedLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(22241);
		retval += Options.ToString();
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85856);
		retval += Message.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// Same layout and behaviour as LinkEnvelope, header then message.
/// </summary>
public class LinkEnvelopeAlt : IRowSerializer {
	private SerialFrameHeader header;
	private LinkMessage message;
	public SerialFrameHeader Header {
		get { return header; }
		set { header = value;
		}
	}
	public LinkMessage Message {
		get { return message; }
		set { message = value;
		}
	}
	public LinkEnvelopeAlt() {
		header = new SerialFrameHeader();
		message = new LinkMessage();
	}
	public LinkEnvelopeAlt(SerialFrameHeader header, LinkMessage message) {
		this.header = header;
		this.message = message;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[RowLength()];
		WriteRow(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WriteRow(byte[] buffer, int offset) {
		// pack
		offset = Header.WriteTo(buffer, offset);
		offset = Message.Serialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static LinkEnvelopeAlt Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static LinkEnvelopeAlt Parse(byte[] data, int offset) {
		LinkEnvelopeAlt retval = new LinkEnvelopeAlt();
		retval.ReadRow(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadRow(byte[] buffer, int offset) {
		// unpack
		offset = Header.ReadFrom(buffer, offset);
		offset = Message.Deserialize(buffer, offset);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int RowLength() {
		int retval = 0; // Initialize to 0
		retval += Header.GetSerializedLength();
		retval += Message.GetSerializedLength();
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85873);
		retval += Header.ToString();
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85856);
		retval += Message.ToString();
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
/// <summary>
/// Packs a remote call as a fixed 8-byte signature, three length-prefixed byte blocks (name,
/// arguments, data), then method, a 32-bit timestamp, a flags byte and a 32-bit checksum, in that
/// order.
/// </summary>
public class ApiCall : IRowSerializer {
	public const uint SignatureLength = 8u;
	public const uint MaxNameLength = 255u;
	public const uint MaxArgumentLength = 255u;
	public const uint MaxDataLength = 255u;
	private byte[] signature;
	private byte nameLength;
	private byte[] name;
	private byte argumentLength;
	private byte[] arguments;
	private byte dataLength;
	private byte[] data;
	private EnumCodec.APIMethod method;
	private uint timestamp;
	private byte flags;
	private uint checksum;
	public byte[] Signature {
		get { return signature; }
		set { signature = value;
		}
	}
	public byte NameLength {
		get { return nameLength; }
		set { nameLength = value;
		}
	}
	public byte[] Name {
		get { return name; }
		set { name = value;
		}
	}
	public byte ArgumentLength {
		get { return argumentLength; }
		set { argumentLength = value;
		}
	}
	public byte[] Arguments {
		get { return arguments; }
		set { arguments = value;
		}
	}
	public byte DataLength {
		get { return dataLength; }
		set { dataLength = value;
		}
	}
	public byte[] Data {
		get { return data; }
		set { data = value;
		}
	}
	public EnumCodec.APIMethod Method {
		get { return method; }
		set { method = value;
		}
	}
	public uint Timestamp {
		get { return timestamp; }
		set { timestamp = value;
		}
	}
	public byte Flags {
		get { return flags; }
		set { flags = value;
		}
	}
	public uint Checksum {
		get { return checksum; }
		set { checksum = value;
		}
	}
		/// <summary>
		/// Preallocates every array at its maximum so ReadRow can fill them in place through out
		/// parameters without knowing the lengths in advance.
		/// </summary>
		public ApiCall() {
		signature = new byte[8];
		name = new byte[255];
		arguments = new byte[255];
		data = new byte[255];
	}
	/// <summary>
	/// Arrays are stored as given; WriteRow then needs Signature to hold 8 bytes and each other
	/// array to hold at least its length byte's worth.
	/// </summary>
	public ApiCall(byte[] signature, byte nameLength, byte[] name, byte argumentLength, byte[] arguments, byte dataLength, byte[] data, EnumCodec.APIMethod method, uint timestamp, byte flags, uint checksum)
	{
		this.signature = signature;
		this.nameLength = nameLength;
		this.name = name;
		this.argumentLength = argumentLength;
		this.arguments = arguments;
		this.dataLength = dataLength;
		this.data = data;
		this.method = method;
		this.timestamp = timestamp;
		this.flags = flags;
		this.checksum = checksum;
	}
	/// <summary>
	/// Packs instance data to a new byte array.
	/// </summary>
	/// <returns>Packed byte array</returns>
	public byte[] ToBytes() {
		// Allocate output buffer
		byte[] buffer = new byte[RowLength()];
		WriteRow(buffer,  0);
		return buffer;
	}
	/// <summary>
	/// Packs instance data to an existing byte array by copying
	/// the packed data to the buffer at the supplied location.
	/// </summary>
	/// <returns>Number of bytes written</returns>
	public int WriteRow(byte[] buffer, int offset) {
		// pack
		for (int i = 0; i < 8; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Signature[i]);
		}
		offset = BigEndianCodec.WriteByte(buffer, offset, NameLength);
		// Writes exactly NameLength bytes of Name, so the length prefix and the bytes that follow
		// always agree; bytes in Name past NameLength are never sent.
		for (int i = 0; i < NameLength && i < 255; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Name[i]);
		}
		offset = BigEndianCodec.WriteByte(buffer, offset, ArgumentLength);
		for (int i = 0; i < ArgumentLength && i < 255; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Arguments[i]);
		}
		offset = BigEndianCodec.WriteByte(buffer, offset, DataLength);
		// The 255 bound matches the fixed array size the parameterless constructor allocates; a
		// caller-supplied Data shorter than DataLength still throws here.
		for (int i = 0; i < DataLength && i < 255; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);
		}
		offset = EnumCodec.WriteAPIMethod(buffer, offset, Method);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, Timestamp);
		offset = BigEndianCodec.WriteByte(buffer, offset, Flags);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, Checksum);
		return offset;
	}
	/// <summary>
	/// Unpacks data from a byte array
	/// </summary>
	public static ApiCall Parse(byte[] data) {
		return Parse(data, 0);
	}
	/// <summary>
	/// Unpacks data from the provided byte array at the
	/// designated location
	/// </summary>
	public static ApiCall Parse(byte[] data, int offset) {
		ApiCall retval = new ApiCall();
		retval.ReadRow(data, offset);
		return retval;
	}
	/// <summary>
	/// Unpacks instance data from an in memory byte array.
	/// </summary>
	/// <returns>Number of bytes read</returns>
	public int ReadRow(byte[] buffer, int offset) {
		// unpack
		for (int i = 0; i < 8; i++) {
			// Requires the signature array to hold 8 entries, which the parameterless constructor
			// guarantees and the full constructor leaves to its caller.
			offset = BigEndianCodec.ReadByte(buffer, offset, out signature[i]);
		}
		offset = BigEndianCodec.ReadByte(buffer, offset, out nameLength);
		// Reads NameLength bytes into the 255-byte array allocated by the constructor; the
		// byte-sized length can never exceed 255, so the bound only mirrors the write side.
		for (int i = 0; i < NameLength && i < 255; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out name[i]);
		}
		offset = BigEndianCodec.ReadByte(buffer, offset, out argumentLength);
		for (int i = 0; i < ArgumentLength && i < 255; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out arguments[i]);
		}
		offset = BigEndianCodec.ReadByte(buffer, offset, out dataLength);
		for (int i = 0; i < DataLength && i < 255; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
		}
		offset = EnumCodec.ReadAPIMethod(buffer, offset, out method);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out timestamp);
		offset = BigEndianCodec.ReadByte(buffer, offset, out flags);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out checksum);
		return offset;
	}
	/// <summary>
	/// Returns the number of bytes required to serialize the object
	/// </summary>
	public int RowLength() {
		// Must stay in step with WriteRow field for field, because ToBytes sizes its buffer from
		// this total and WriteRow fills it exactly.
		int retval = 0; // Initialize to 0
		retval += 8; // byte[8]
		retval++;
		// Each variable block costs one length byte plus its content, e.g. NameLength 10,
		// ArgumentLength 0 and DataLength 3 give 8+1+10+1+0+1+3 = 24 bytes before the method,
		// timestamp, flags and checksum.
		retval += (int)System.Math.Min((int)NameLength, 255); // byte[length]
		retval++;
		retval += (int)System.Math.Min((int)ArgumentLength, 255); // byte[length]
		retval++;
		retval += (int)System.Math.Min((int)DataLength, 255); // byte[length]
		// The method field's width comes from EnumCodec and may depend on the value, so it is
		// asked for rather than counted as a fixed size.
		retval += EnumCodec.GetAPIMethodSize(Method);
		retval += 4; // uint
		retval++;
		retval += 4; // uint
		return retval;
	}
	public override string ToString() {
		string retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(85846);
		string sepExpr1 = StringLookup.GetString(23497);
		for(int i = 0; i < 8; i++) {
			retval += sepExpr1;
			retval = retval + StringLookup.GetString(23326) + Signature[i].ToString(StringLookup.GetString(23495));
			sepExpr1 = StringLookup.GetString(23589);
		}
		retval += StringLookup.GetString(23479);
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85851);
		retval = retval + StringLookup.GetString(23326) + NameLength.ToString(StringLookup.GetString(23495));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85836);
		string sepExpr2 = StringLookup.GetString(23497);
		// Display loops stop at the length bytes alone, so an array shorter than its length throws
		// here as well.
		for(int i = 0; i < NameLength; i++) {
			retval += sepExpr2;
			retval = retval + StringLookup.GetString(23326) + Name[i].ToString(StringLookup.GetString(23495));
			sepExpr2 = StringLookup.GetString(23589);
		}
		retval += StringLookup.GetString(23479);
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85814);
		retval = retval + StringLookup.GetString(23326) + ArgumentLength.ToString(StringLookup.GetString(23495));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85796);
		string sepExpr3 = StringLookup.GetString(23497);
		for(int i = 0; i < ArgumentLength; i++) {
			retval += sepExpr3;
			retval = retval + StringLookup.GetString(23326) + Arguments[i].ToString(StringLookup.GetString(23495));
			sepExpr3 = StringLookup.GetString(23589);
		}
		retval += StringLookup.GetString(23479);
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85803);
		retval = retval + StringLookup.GetString(23326) + DataLength.ToString(StringLookup.GetString(23495));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85785);
		string sepExpr4 = StringLookup.GetString(23497);
		for(int i = 0; i < DataLength; i++) {
			retval += sepExpr4;
			retval = retval + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495));
			sepExpr4 = StringLookup.GetString(23589);
		}
		retval += StringLookup.GetString(23479);
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(16744);
		retval += Method.ToString();
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85772);
		retval = retval + StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(86014);
		retval = retval + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
		retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(85995);
		retval = retval + StringLookup.GetString(23326) + Checksum.ToString(StringLookup.GetString(23549));
		retval += StringLookup.GetString(24020);
		return retval;
	}
}
