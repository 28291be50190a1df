/*
 * Wraps a single EnumCodec.OblaniaPeripheralState value and converts it to and from bytes with
 * EnumCodec's WritePeripheralState, ReadPeripheralState and GetPeripheralStateSize. Serialize and
 * Deserialize work at any offset and return the next one. ToBytes allocates exactly SerialLength
 * bytes before serializing, and FromBytesAt starts from a default instance.
 */
using System.Linq;
using System.Text;

public class PeripheralStateInfo : IGroupCodec
{
	EnumCodec.OblaniaPeripheralState state; public EnumCodec.OblaniaPeripheralState PeripheralState { get { return state; } set { state = value; } }
	/// <summary>
	/// Leaves the state at the enum's default value, numeric zero, until Deserialize or the setter
	/// replaces it.
	/// </summary>
	public PeripheralStateInfo() { }
	public PeripheralStateInfo(EnumCodec.OblaniaPeripheralState state_iovar)
	{
		this.state = state_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = EnumCodec.WritePeripheralState(buf, offset, PeripheralState);
		return offset;
	}
	public static PeripheralStateInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static PeripheralStateInfo FromBytesAt(byte[] buf, int offset)
	{
		PeripheralStateInfo myPeripheralStateInfo = new PeripheralStateInfo();
		myPeripheralStateInfo.Deserialize(buf, offset);
		return myPeripheralStateInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = EnumCodec.ReadPeripheralState(buf, offset, out this.state);
		return offset;
	}
	/// <summary>
	/// The size is computed from the current state through EnumCodec, so set the state before
	/// calling ToBytes.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += EnumCodec.GetPeripheralStateSize(PeripheralState);
		return total;
	}
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("state: ");
		buf.Append(""+PeripheralState.ToString());
		buf.Append("}\n");
		return buf.ToString();
	}
}
