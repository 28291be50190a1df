/*
 * Serializes a record made of a DeviceEntry2 header followed by two unsigned 32-bit counters, and
 * reads it back. WriteMatrix and ReadMatrix follow the same field order (header, FirstCounter,
 * SecondCounter), and each step passes its returned offset to the next, so both must stay in step
 * with MatrixLength. ToBytes sizes its array from MatrixLength before writing. Deserialize starts
 * from a default instance so ReadMatrix can fill the existing header in place.
 */
using System.Text;

public class CounterRecord6 : IMatrixSerializer {
	private DeviceEntry2 header;
	private uint firstCounter;
	private uint secondCounter;

	public DeviceEntry2 Header {
		get {
			return header;
		}
		set {
			header = value;
		}
	}
	public uint FirstCounter {
		get {
			return firstCounter;
		}
		set {
			firstCounter = value;
		}
	}
	public uint SecondCounter {
		get {
			return secondCounter;
		}
		set {
			secondCounter = value;
		}
	}
	/// <summary>
	/// The header is allocated here because ReadMatrix and MatrixLength call methods on Header,
	/// which would throw on null.
	/// </summary>
	public CounterRecord6() {
		header = new DeviceEntry2();
	}
	public CounterRecord6(DeviceEntry2 header, uint firstCounter, uint secondCounter) {
		this.header = header;
		this.firstCounter = firstCounter;
		this.secondCounter = secondCounter;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[MatrixLength()];
		WriteMatrix(a, 0);
		return a;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = Header.WriteTo(buffer, offset);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, FirstCounter);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, SecondCounter);
		return offset;
	}
	public static CounterRecord6 Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static CounterRecord6 Deserialize(byte[] buffer, int offset) {
		CounterRecord6 a = new CounterRecord6();
		a.ReadMatrix(buffer, offset);
		return a;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = Header.ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out firstCounter);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out secondCounter);
		return offset;
	}
	/// <summary>
	/// The size is the header's own size plus 4 bytes for each counter, so a 10-byte header gives
	/// 18.
	/// </summary>
	public int MatrixLength() {
		int a = 0;
		a += Header.GetSize();
		a += 4;
		a += 4;
		return a;
	}
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(23471);
		a += Header.ToString();
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91645);
		a = a + StringLookup.GetString(23326) + FirstCounter.ToString(StringLookup.GetString(23549));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91606);
		a = a + StringLookup.GetString(23326) + SecondCounter.ToString(StringLookup.GetString(23549));
		a += StringLookup.GetString(24020);
		return a;
	}
}
