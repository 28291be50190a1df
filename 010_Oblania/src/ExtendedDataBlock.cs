/*
 * Serializes a block of channel, priority, identifier, length and up to 64 payload bytes. It has
 * the same shape as DataBlock2 with two leading one-byte fields. WriteMatrix and ReadMatrix follow
 * one field order and MatrixLength adds the same sizes, so changing a field means changing all
 * three together. Every payload loop stops at the smaller of Length and MaxDataLength. Deserialize
 * builds a default instance first, because ReadMatrix writes payload bytes into an array it does
 * not allocate.
 */
using System;
using System.Linq;
using System.Text;

public class ExtendedDataBlock : IMatrixSerializer {
	public const uint MaxDataLength = 64u;
	private byte channel;
	private byte priority;
	private ushort id;
	private byte length;
	private byte[] data;

	public byte Channel {
		get {
			return channel;
		}
		set {
			channel = value;
		}
	}
	public byte Priority {
		get {
			return priority;
		}
		set {
			priority = value;
		}
	}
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
	/// <summary>
	/// Only this constructor allocates the 64-byte Data array; an instance built with the other
	/// constructor reads into whatever array was passed to it.
	/// </summary>
	public ExtendedDataBlock() {
		data = new byte[MaxDataLength];
	}
	public ExtendedDataBlock(byte channel, byte priority, ushort id, byte length, byte[] data) {
		this.channel = channel;
		this.priority = priority;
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
	/// Relative to the starting offset, the layout is Channel at 0, Priority at 1, Id in the next 2
	/// bytes, Length at 4, and the payload from 5.
	/// </summary>
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, Channel);
		offset = BigEndianCodec.WriteByte(buffer, offset, Priority);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Id);
		offset = BigEndianCodec.WriteByte(buffer, offset, Length);
		for (int i = 0; i < Length && i < MaxDataLength; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);
		}
		return offset;
	}
	public static ExtendedDataBlock Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static ExtendedDataBlock Deserialize(byte[] buffer, int offset) {
		ExtendedDataBlock block = new ExtendedDataBlock();
		block.ReadMatrix(buffer, offset);
		return block;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByte(buffer, offset, out channel);
		offset = BigEndianCodec.ReadByte(buffer, offset, out priority);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out id);
		offset = BigEndianCodec.ReadByte(buffer, offset, out length);
		for (int i = 0; i < Length && i < MaxDataLength; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
		}
		return offset;
	}
	/// <summary>
	/// Five fixed bytes plus the clamped payload: Length 3 gives 8, and Length 100 gives 69.
	/// </summary>
	public int MatrixLength() {
		int a = 0;
		a += 1;
		a += 1;
		a += 2;
		a += 1;
		a += (int)Math.Min(Length, MaxDataLength);
		return a;
	}
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(91363);
		a = a + StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91346);
		a = a + StringLookup.GetString(23326) + Priority.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91333);
		a = a + StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91336);
		a = a + StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(22051);
		// As in DataBlock2, the first payload byte gets the initial lookup string as its separator
		// and every later byte gets the other one.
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
