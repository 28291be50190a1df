/*
 * Holds an identifier, a one-byte length and up to 64 payload bytes, and converts them to and from
 * a byte array. Writing, reading, sizing and ToString all bound their loops by both Length and
 * MaxDataLength, so at most 64 payload bytes are written or read whatever Length holds.
 * Deserialize relies on the default constructor's 64-byte array, because ReadMatrix stores each
 * payload byte into the existing Data array.
 */
using System;
using System.Linq;
using System.Text;

public class DataBlock2 : IMatrixSerializer {
	public const uint MaxDataLength = 64u;
	private ushort id;
	private byte length;
	private byte[] data;

	public ushort Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}
	public byte Length {
		get {
			return length;
		}
		set {
			length = value;
		}
	}
	public byte[] Data {
		get {
			return data;
		}
		set {
			data = value;
		}
	}
	public DataBlock2() {
		data = new byte[MaxDataLength];
	}
	public DataBlock2(ushort id, byte length, byte[] data) {
		this.id = id;
		this.length = length;
		this.data = data;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[MatrixLength()];
		WriteMatrix(a, 0);
		return a;
	}
	/// <summary>
	/// The layout is a 2-byte Id, then the Length byte, then the payload bytes in order.
	/// </summary>
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Id);
		offset = BigEndianCodec.WriteByte(buffer, offset, Length);
		for (int i = 0; i < Length && i < MaxDataLength; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);
		}
		return offset;
	}
	public static DataBlock2 Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static DataBlock2 Deserialize(byte[] buffer, int offset) {
		DataBlock2 block = new DataBlock2();
		block.ReadMatrix(buffer, offset);
		return block;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out id);
		offset = BigEndianCodec.ReadByte(buffer, offset, out length);
		for (int i = 0; i < Length && i < MaxDataLength; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
		}
		return offset;
	}
	/// <summary>
	/// This matches WriteMatrix: 3 fixed bytes plus the clamped payload, so Length 10 gives 13 and
	/// Length 200 gives 67.
	/// </summary>
	public int MatrixLength() {
		int a = 0;
		a += 2;
		a += 1;
		a += (int)Math.Min(Length, MaxDataLength);
		return a;
	}
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(91333);
		a = a + StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91336);
		a = a + StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(22051);
		// The separator starts as one lookup string and switches to another after the first byte,
		// so the first element gets a different prefix from the rest.
		string b = StringLookup.GetString(23497);
		for (int i = 0; i < Length && i < MaxDataLength; i++) {
			a += b;
			a = a + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495));
			b = StringLookup.GetString(23589);
		}
		a += StringLookup.GetString(23479);
		a += StringLookup.GetString(24020);
		return a;
	}
}
