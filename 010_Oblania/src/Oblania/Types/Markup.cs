/*
 * Defines fixed-layout packet types that encode and decode their fields into byte arrays at a
 * caller-given offset, plus one opcode-tagged message that chooses among three of them. Each
 * packet follows the same pattern. CellLength (or TokenLength) adds up the byte size of every
 * field, WriteCell writes the fields in a fixed order and returns the offset just past them, and
 * ReadCell reads them back in that same order. ToBytes sizes a fresh array from the length method
 * and then writes at offset 0, so the length sum and the write sequence must stay in step.
 * Composite packets hand off to nested objects such as Payload8, Payload10 and VersionInfo,
 * passing the returned offset from one field to the next. ToString builds text from StringLookup
 * fragments and each field's own text.
 */
using System;
using System.Text;

namespace Oblania.Types
{
	/// <summary>
	/// Carries only a response status value, whose encoding, decoding and size all come from
	/// N2Protocol.
	/// </summary>
	public class ResponseStatusPacket : ICellSerializer
	{
		private N2Protocol.TN2TesterPacketResponseStatus status = default(N2Protocol.TN2TesterPacketResponseStatus);
		
		public N2Protocol.TN2TesterPacketResponseStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		
		public ResponseStatusPacket()
		{
		}
		
		public ResponseStatusPacket(N2Protocol.TN2TesterPacketResponseStatus status)
		{
			this.status = status;
		}
		
		/// <summary>
		/// Allocates exactly CellLength bytes and writes from offset 0, so WriteCell must emit
		/// exactly that many bytes for the array to be filled without gaps or overrun.
		/// </summary>
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// Returns the offset after the status, so a caller composing a larger message can write
		/// the next field at that position.
		/// </summary>
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = N2Protocol.WriteResponseStatus(buffer, offset, this.Status);
			return offset;
		}
		
		/// <summary>
		/// Shorthand that decodes from the start of the array.
		/// </summary>
		public static ResponseStatusPacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		/// <summary>
		/// Builds an empty instance and fills it through ReadCell. The end offset that ReadCell
		/// returns is dropped, so code that must keep parsing after this packet should call
		/// ReadCell on its own instance instead.
		/// </summary>
		public static ResponseStatusPacket Deserialize(byte[] data, int offset)
		{
			ResponseStatusPacket newObj = new ResponseStatusPacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		public int ReadCell(byte[] buffer, int offset)
		{
			// The status is read straight into the backing field through the out parameter,
			// without going through the Status setter.
			offset = N2Protocol.ReadResponseStatus(buffer, offset, out this.status);
			return offset;
		}
		
		public int CellLength()
		{
			int repSize = 0;
			// The size is requested from N2Protocol for the current Status value rather than fixed
			// here, so it must be computed with the same Status that WriteCell will encode.
			repSize += N2Protocol.ResponseStatusSize(this.Status);
			return repSize;
		}

		public override String ToString()
		{
			// The text form joins looked-up fragments around the field's own text; the fragment
			// contents live in StringLookup.
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 22354 ); 
			retVal += this.Status.ToString();
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// Holds a single byte, encoded with one WriteByte call.
	/// </summary>
	public class BytePacket : ICellSerializer
	{
		private byte value = default(byte);
		
		public byte Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
		
		public BytePacket()
		{
		}
		
		public BytePacket(byte value)
		{
			this.value = value;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		public int WriteCell(byte[] buffer, int offset)
		{
			// Example: writing the value 0x7F at offset 5 stores one byte and returns 6.
			offset = BigEndianCodec.WriteByte(buffer, offset, this.Value);
			return offset;
		}
		
		public static BytePacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static BytePacket Deserialize(byte[] data, int offset)
		{
			BytePacket newObj = new BytePacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		/// <summary>
		/// Reads one byte into the backing field and returns the offset advanced by one.
		/// </summary>
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.value);
			return offset;
		}
		
		/// <summary>
		/// Fixed at one byte, matching the single WriteByte call in WriteCell.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += 1;
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 83091 ); 
			// The byte is formatted with a format string taken from StringLookup rather than in
			// the default numeric form.
			retVal += StringLookup.GetString( 23326 ) + this.Value.ToString( StringLookup.GetString( 23495 ) );
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// A VersionInfo followed by a Payload10. BodyHeaderPacket holds the same two parts in the
	/// opposite wire order.
	/// </summary>
	public class HeaderBodyPacket : ICellSerializer
	{
		private VersionInfo header = default(VersionInfo);
		
		private Payload10 body = default(Payload10);
		
		public VersionInfo Header
		{
			get { return this.header; }
			set { this.header = value; }
		}
		
		public Payload10 Body
		{
			get { return this.body; }
			set { this.body = value; }
		}
		
		/// <summary>
		/// Creates both nested parts so that ReadCell has objects to fill; Deserialize depends on
		/// this constructor.
		/// </summary>
		public HeaderBodyPacket()
		{
			this.header = new VersionInfo();
			this.body = new Payload10();
		}
		
		/// <summary>
		/// Stores the given parts as they are. WriteCell, ReadCell and CellLength all call into
		/// both, so each one must be set.
		/// </summary>
		public HeaderBodyPacket(VersionInfo header, Payload10 body)
		{
			this.header = header;
			this.body = body;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// The header goes through VersionInfo's packet-level methods (WritePacket, ReadPacket,
		/// PacketLength), while the body uses cell-level ones. The offset returned by the header
		/// write becomes the start of the body.
		/// </summary>
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = this.Header.WritePacket(buffer, offset);
			offset = this.Body.WriteCell(buffer, offset);
			return offset;
		}
		
		public static HeaderBodyPacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static HeaderBodyPacket Deserialize(byte[] data, int offset)
		{
			HeaderBodyPacket newObj = new HeaderBodyPacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		/// <summary>
		/// Reads header then body, in the same order as WriteCell. Changing the order on one side
		/// only would misalign every later byte.
		/// </summary>
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = this.Header.ReadPacket(buffer, offset);
			offset = this.Body.ReadCell(buffer, offset);
			return offset;
		}
		
		/// <summary>
		/// Example: if the header takes h bytes and the body b bytes, ToBytes allocates h + b bytes
		/// and WriteCell from offset 0 returns h + b.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += this.Header.PacketLength();
			repSize += this.Body.CellLength();
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 83097 ); 
			retVal += this.Header.ToString();
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 83132 ); 
			retVal += this.Body.ToString();
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// Layout: a response status, then a 4-byte unsigned count, then a Payload8 block.
	/// </summary>
	public class StatusCountItemsPacket : ICellSerializer
	{
		private N2Protocol.TN2TesterPacketResponseStatus status = default(N2Protocol.TN2TesterPacketResponseStatus);
		
		private uint count = default(uint);
		
		private Payload8 items = default(Payload8);
		
		public N2Protocol.TN2TesterPacketResponseStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		
		public uint Count
		{
			get { return this.count; }
			set { this.count = value; }
		}
		
		public Payload8 Items
		{
			get { return this.items; }
			set { this.items = value; }
		}
		
		/// <summary>
		/// Only Items needs allocating here; Status and Count keep their type defaults until
		/// ReadCell or the setters replace them.
		/// </summary>
		public StatusCountItemsPacket()
		{
			this.items = new Payload8();
		}
		
		public StatusCountItemsPacket(N2Protocol.TN2TesterPacketResponseStatus status, uint count, Payload8 items)
		{
			this.status = status;
			this.count = count;
			this.items = items;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// Count is written exactly as stored; nothing in this class derives it from Items.
		/// </summary>
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = N2Protocol.WriteResponseStatus(buffer, offset, this.Status);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Count);
			offset = this.Items.WriteCell(buffer, offset);
			return offset;
		}
		
		public static StatusCountItemsPacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static StatusCountItemsPacket Deserialize(byte[] data, int offset)
		{
			StatusCountItemsPacket newObj = new StatusCountItemsPacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		/// <summary>
		/// Mirrors WriteCell field for field: status, then the four count bytes, then Items, with
		/// each step starting where the last one ended.
		/// </summary>
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = N2Protocol.ReadResponseStatus(buffer, offset, out this.status);
			offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.count);
			offset = this.Items.ReadCell(buffer, offset);
			return offset;
		}
		
		/// <summary>
		/// Example: with a status size of s and an Items length of n, the total is s + 4 + n, and
		/// WriteCell from offset 0 returns that same value.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += N2Protocol.ResponseStatusSize(this.Status);
			repSize += 4;
			repSize += this.Items.CellLength();
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 22354 ); 
			retVal += this.Status.ToString();
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 83327 ); 
			// Count is formatted with a format string from StringLookup. The same fragment is
			// inserted between fields in every multi-field ToString in this file.
			retVal += StringLookup.GetString( 23326 ) + this.Count.ToString( StringLookup.GetString( 23549 ) );
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 18250 ); 
			retVal += this.Items.ToString();
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// Holds one unsigned 32-bit value that occupies four bytes.
	/// </summary>
	public class UIntPacket : ICellSerializer
	{
		private uint value = default(uint);
		
		public uint Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
		
		public UIntPacket()
		{
		}
		
		public UIntPacket(uint value)
		{
			this.value = value;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		public int WriteCell(byte[] buffer, int offset)
		{
			// Example: written at offset 10, the value fills bytes 10 through 13 and the method
			// returns 14.
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Value);
			return offset;
		}
		
		public static UIntPacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static UIntPacket Deserialize(byte[] data, int offset)
		{
			UIntPacket newObj = new UIntPacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		/// <summary>
		/// Reads the four bytes into the backing field and returns the offset advanced by four.
		/// </summary>
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.value);
			return offset;
		}
		
		/// <summary>
		/// Four bytes for the uint, matching the single WriteUInt32 call.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += 4;
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 83304 ); 
			retVal += StringLookup.GetString( 23326 ) + this.Value.ToString( StringLookup.GetString( 23549 ) );
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// A response status followed by two single bytes. TwoBytePacket holds the same byte pair
	/// without the status.
	/// </summary>
	public class StatusTwoBytePacket : ICellSerializer
	{
		private N2Protocol.TN2TesterPacketResponseStatus status = default(N2Protocol.TN2TesterPacketResponseStatus);
		
		private byte firstByte = default(byte);
		
		private byte secondByte = default(byte);
		
		public N2Protocol.TN2TesterPacketResponseStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		
		public byte FirstByte
		{
			get { return this.firstByte; }
			set { this.firstByte = value; }
		}
		
		public byte SecondByte
		{
			get { return this.secondByte; }
			set { this.secondByte = value; }
		}
		
		public StatusTwoBytePacket()
		{
		}
		
		public StatusTwoBytePacket(N2Protocol.TN2TesterPacketResponseStatus status, byte firstByte, byte secondByte)
		{
			this.status = status;
			this.firstByte = firstByte;
			this.secondByte = secondByte;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// Status first, then FirstByte, then SecondByte. The wire order follows this call
		/// sequence, not the property names.
		/// </summary>
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = N2Protocol.WriteResponseStatus(buffer, offset, this.Status);
			offset = BigEndianCodec.WriteByte(buffer, offset, this.FirstByte);
			offset = BigEndianCodec.WriteByte(buffer, offset, this.SecondByte);
			return offset;
		}
		
		public static StatusTwoBytePacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static StatusTwoBytePacket Deserialize(byte[] data, int offset)
		{
			StatusTwoBytePacket newObj = new StatusTwoBytePacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		/// <summary>
		/// Reads status, then FirstByte, then SecondByte, the exact order WriteCell uses.
		/// </summary>
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = N2Protocol.ReadResponseStatus(buffer, offset, out this.status);
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.firstByte);
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.secondByte);
			return offset;
		}
		
		/// <summary>
		/// The status size plus one byte for each of the two byte fields.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += N2Protocol.ResponseStatusSize(this.Status);
			repSize += 1;
			repSize += 1;
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 22354 ); 
			retVal += this.Status.ToString();
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 83292 ); 
			retVal += StringLookup.GetString( 23326 ) + this.FirstByte.ToString( StringLookup.GetString( 23495 ) );
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 83276 ); 
			retVal += StringLookup.GetString( 23326 ) + this.SecondByte.ToString( StringLookup.GetString( 23495 ) );
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// Holds the same parts as HeaderBodyPacket, but the Payload10 body is encoded before the
	/// VersionInfo header, so the two types produce different byte layouts for the same contents.
	/// </summary>
	public class BodyHeaderPacket : ICellSerializer
	{
		private Payload10 body = default(Payload10);
		
		private VersionInfo header = default(VersionInfo);
		
		public Payload10 Body
		{
			get { return this.body; }
			set { this.body = value; }
		}
		
		public VersionInfo Header
		{
			get { return this.header; }
			set { this.header = value; }
		}
		
		/// <summary>
		/// Allocates both parts so ReadCell can fill them in body-then-header order.
		/// </summary>
		public BodyHeaderPacket()
		{
			this.body = new Payload10();
			this.header = new VersionInfo();
		}
		
		public BodyHeaderPacket(Payload10 body, VersionInfo header)
		{
			this.body = body;
			this.header = header;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// Body first, then header; ReadCell and CellLength follow the same order.
		/// </summary>
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = this.Body.WriteCell(buffer, offset);
			offset = this.Header.WritePacket(buffer, offset);
			return offset;
		}
		
		public static BodyHeaderPacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static BodyHeaderPacket Deserialize(byte[] data, int offset)
		{
			BodyHeaderPacket newObj = new BodyHeaderPacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = this.Body.ReadCell(buffer, offset);
			offset = this.Header.ReadPacket(buffer, offset);
			return offset;
		}
		
		public int CellLength()
		{
			int repSize = 0;
			repSize += this.Body.CellLength();
			repSize += this.Header.PacketLength();
			return repSize;
		}

		/// <summary>
		/// Also lists the body before the header, using the same fragments as HeaderBodyPacket in
		/// swapped order.
		/// </summary>
		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 83132 ); 
			retVal += this.Body.ToString();
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 83097 ); 
			retVal += this.Header.ToString();
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// A 4-byte count followed by a Payload8 block: the same layout as StatusCountItemsPacket
	/// without the leading status.
	/// </summary>
	public class CountItemsPacket : ICellSerializer
	{
		private uint count = default(uint);
		
		private Payload8 items = default(Payload8);
		
		public uint Count
		{
			get { return this.count; }
			set { this.count = value; }
		}
		
		public Payload8 Items
		{
			get { return this.items; }
			set { this.items = value; }
		}
		
		/// <summary>
		/// Allocates Items so ReadCell can fill it; Count starts at zero.
		/// </summary>
		public CountItemsPacket()
		{
			this.items = new Payload8();
		}
		
		public CountItemsPacket(uint count, Payload8 items)
		{
			this.count = count;
			this.items = items;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Count);
			offset = this.Items.WriteCell(buffer, offset);
			return offset;
		}
		
		public static CountItemsPacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static CountItemsPacket Deserialize(byte[] data, int offset)
		{
			CountItemsPacket newObj = new CountItemsPacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.count);
			offset = this.Items.ReadCell(buffer, offset);
			return offset;
		}
		
		/// <summary>
		/// Example: with an Items length of 6 the packet is 10 bytes, and ReadCell from offset 0
		/// returns 10.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += 4;
			repSize += this.Items.CellLength();
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 83327 ); 
			retVal += StringLookup.GetString( 23326 ) + this.Count.ToString( StringLookup.GetString( 23549 ) );
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 18250 ); 
			retVal += this.Items.ToString();
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// Two single bytes written and read in FirstByte, SecondByte order.
	/// </summary>
	public class TwoBytePacket : ICellSerializer
	{
		private byte firstByte = default(byte);
		
		private byte secondByte = default(byte);
		
		public byte FirstByte
		{
			get { return this.firstByte; }
			set { this.firstByte = value; }
		}
		
		public byte SecondByte
		{
			get { return this.secondByte; }
			set { this.secondByte = value; }
		}
		
		public TwoBytePacket()
		{
		}
		
		public TwoBytePacket(byte firstByte, byte secondByte)
		{
			this.firstByte = firstByte;
			this.secondByte = secondByte;
		}
		
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.CellLength()];
			this.WriteCell(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// Example: FirstByte 0x01 and SecondByte 0x02 written at offset 0 give the bytes 01 02 and
		/// a returned offset of 2.
		/// </summary>
		public int WriteCell(byte[] buffer, int offset)
		{
			offset = BigEndianCodec.WriteByte(buffer, offset, this.FirstByte);
			offset = BigEndianCodec.WriteByte(buffer, offset, this.SecondByte);
			return offset;
		}
		
		public static TwoBytePacket Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static TwoBytePacket Deserialize(byte[] data, int offset)
		{
			TwoBytePacket newObj = new TwoBytePacket();
			
			newObj.ReadCell(data, offset);
			return newObj;
		}
		
		public int ReadCell(byte[] buffer, int offset)
		{
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.firstByte);
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.secondByte);
			return offset;
		}
		
		/// <summary>
		/// Always two bytes, one per field.
		/// </summary>
		public int CellLength()
		{
			int repSize = 0;
			repSize += 1;
			repSize += 1;
			return repSize;
		}

		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 83292 ); 
			retVal += StringLookup.GetString( 23326 ) + this.FirstByte.ToString( StringLookup.GetString( 23495 ) );
			retVal += StringLookup.GetString( 23589 ); 
			retVal += StringLookup.GetString( 83276 ); 
			retVal += StringLookup.GetString( 23326 ) + this.SecondByte.ToString( StringLookup.GetString( 23495 ) );
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}


	/// <summary>
	/// An opcode-tagged message: the opcode is encoded first and decides which of three payloads
	/// follows it.
	/// </summary>
	public class OpcodeMessage2 : ITokenSerializer
	{
		private N2Protocol.TN2DUTOpcode opcode = default(N2Protocol.TN2DUTOpcode);
		
		public N2Protocol.TN2DUTOpcode Opcode
		{
			get { return this.opcode; }
			set { this.opcode = value; }
		}
		
		/// <summary>
		/// The three payload fields are alternatives. Only the one that matches Opcode is written,
		/// read, sized or printed.
		/// </summary>
		private BodyHeaderPacket testPayload = default(BodyHeaderPacket);
		
		private CountItemsPacket testResponsePayload = default(CountItemsPacket);
		
		private TwoBytePacket buttonAndSwitchPayload = default(TwoBytePacket);
		
		public BodyHeaderPacket TestPayload
		{
			get { return this.testPayload; }
			set { this.testPayload = value; }
		}
		
		public CountItemsPacket TestResponsePayload
		{
			get { return this.testResponsePayload; }
			set { this.testResponsePayload = value; }
		}
		
		public TwoBytePacket ButtonAndSwitchPayload
		{
			get { return this.buttonAndSwitchPayload; }
			set { this.buttonAndSwitchPayload = value; }
		}
		
		/// <summary>
		/// Allocates all three payloads because ReadToken learns the opcode only from the data and
		/// then fills whichever payload it selects.
		/// </summary>
		public OpcodeMessage2()
		{
			this.testPayload = new BodyHeaderPacket();
			this.testResponsePayload = new CountItemsPacket();
			this.buttonAndSwitchPayload = new TwoBytePacket();
		}
		
		/// <summary>
		/// Each of these constructors sets the opcode and one payload, and the other two payload
		/// fields keep their default values. The opcode passed must therefore be the one whose case
		/// uses the given payload.
		/// </summary>
		public OpcodeMessage2(N2Protocol.TN2DUTOpcode opcode, BodyHeaderPacket testPayload)
		{
			this.opcode = opcode;
			this.testPayload = testPayload;
		}
		
		public OpcodeMessage2(N2Protocol.TN2DUTOpcode opcode, CountItemsPacket testResponsePayload)
		{
			this.opcode = opcode;
			this.testResponsePayload = testResponsePayload;
		}
		
		public OpcodeMessage2(N2Protocol.TN2DUTOpcode opcode, TwoBytePacket buttonAndSwitchPayload)
		{
			this.opcode = opcode;
			this.buttonAndSwitchPayload = buttonAndSwitchPayload;
		}
		
		/// <summary>
		/// Uses the same size-then-write pattern as the packets, with TokenLength and WriteToken.
		/// </summary>
		public byte[] ToBytes()
		{
			byte[] msg = new byte[this.TokenLength()];
			this.WriteToken(msg, 0);
			return msg;
		}
		
		/// <summary>
		/// After the opcode, the switch picks the payload. An opcode with no case here matches
		/// nothing, since there is no default, so only the opcode is written and the returned
		/// offset points just past it.
		/// </summary>
		public int WriteToken(byte[] buffer, int offset)
		{
			offset = N2Protocol.WriteOpcode(buffer, offset, this.Opcode);
			switch (this.Opcode)
			{
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_test:
					offset = this.TestPayload.WriteCell(buffer, offset);
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
					offset = this.TestResponsePayload.WriteCell(buffer, offset);
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
					offset = this.ButtonAndSwitchPayload.WriteCell(buffer, offset);
					break;
			}
			return offset;
		}
		
		public static OpcodeMessage2 Deserialize(byte[] data)
		{
			return Deserialize(data, 0);
		}

		public static OpcodeMessage2 Deserialize(byte[] data, int offset)
		{
			OpcodeMessage2 newObj = new OpcodeMessage2();
			
			newObj.ReadToken(data, offset);
			return newObj;
		}
		
		/// <summary>
		/// The opcode read from the buffer decides which payload's ReadCell runs. The three cases
		/// must match those in WriteToken and TokenLength for a message to decode back to the same
		/// contents.
		/// </summary>
		public int ReadToken(byte[] buffer, int offset)
		{
			offset = N2Protocol.ReadOpcode(buffer, offset, out this.opcode);
			switch (this.Opcode)
			{
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_test:
					offset = this.TestPayload.ReadCell(buffer, offset);
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
					offset = this.TestResponsePayload.ReadCell(buffer, offset);
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
					offset = this.ButtonAndSwitchPayload.ReadCell(buffer, offset);
					break;
			}
			return offset;
		}
		
		/// <summary>
		/// Example: for the buttonAndSwitchTestResponse opcode, the length is the opcode size plus
		/// 2 bytes from TwoBytePacket.
		/// </summary>
		public int TokenLength()
		{
			int repSize = 0;
			
			repSize += N2Protocol.OpcodeSize(this.Opcode);
			switch (this.Opcode)
			{
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_test:
					repSize += this.TestPayload.CellLength();
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
					repSize += this.TestResponsePayload.CellLength();
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
					repSize += this.ButtonAndSwitchPayload.CellLength();
					break;
			}
			return repSize;
		}

		/// <summary>
		/// Prints the opcode, then a fragment and the text of the selected payload only. An opcode
		/// with no case prints the opcode alone.
		/// </summary>
		public override String ToString()
		{
			String retVal = StringLookup.GetString( 23614 ); 
			retVal += StringLookup.GetString( 23612 ); 
			retVal += this.Opcode.ToString();
			retVal += StringLookup.GetString( 23589 ); 
			switch (this.Opcode)
			{
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_test:
					retVal += StringLookup.GetString( 83260 );
					retVal += this.TestPayload.ToString();
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_testResponse:
					retVal += StringLookup.GetString( 83237 );
					retVal += this.TestResponsePayload.ToString();
					break;
					
				case N2Protocol.TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse:
					retVal += StringLookup.GetString( 83218 );
					retVal += this.ButtonAndSwitchPayload.ToString();
					break;
			}
			retVal += StringLookup.GetString( 24020 ); 
			return retVal;
		}
	}
}
