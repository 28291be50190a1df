/*
 * Describes a transfer as two single-byte fields, Status and Complete, followed by a 16-bit
 * LastAddress, and encodes them as one four-byte record. Serialize and Deserialize walk the offset
 * through the three fields in that order with PrimitiveCodec, and SerialLength adds 1 + 1 + 2.
 */
using System.Linq;
using System.Text;

public class TransferStatus : IGroupCodec
{
	byte status; public byte Status { get { return status; } set { status = value; } }
	byte complete; public byte Complete { get { return complete; } set { complete = value; } }
	ushort last_address; public ushort LastAddress { get { return last_address; } set { last_address = value; } }
	public TransferStatus() { }
	/// <summary>
	/// The arguments follow wire order: status, then complete, then last address.
	/// </summary>
	public TransferStatus(byte status_iovar, byte complete_iovar, ushort last_address_iovar)
	{
		this.status = status_iovar;
		this.complete = complete_iovar;
		this.last_address = last_address_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	/// <summary>
	/// As SerialLength counts them, status takes the first byte, complete the second, and
	/// LastAddress the next two.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteByte(buf, offset, Status);
		offset = PrimitiveCodec.WriteByte(buf, offset, Complete);
		offset = PrimitiveCodec.WriteUInt16(buf, offset, LastAddress);
		return offset;
	}
	public static TransferStatus FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static TransferStatus FromBytesAt(byte[] buf, int offset)
	{
		TransferStatus myTransferStatus = new TransferStatus();
		myTransferStatus.Deserialize(buf, offset);
		return myTransferStatus;
	}
	/// <summary>
	/// Must mirror Serialize field for field, because reordering either method on its own shifts
	/// LastAddress into the wrong bytes.
	/// </summary>
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.status);
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.complete);
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.last_address);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 1; // status
		total += 1; // complete
		total += 2; // last_address
		return total;
	}
	/// <summary>
	/// Status 0x01, Complete 0x00 and LastAddress 0x1a2b print as "{status: 0x01, complete: 0x00,
	/// last_address: 0x1a2b}" with a newline.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("status: ");
		buf.Append("0x"+Status.ToString("x2"));
		buf.Append(", ");
		buf.Append("complete: ");
		buf.Append("0x"+Complete.ToString("x2"));
		buf.Append(", ");
		buf.Append("last_address: ");
		buf.Append("0x"+LastAddress.ToString("x4"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
