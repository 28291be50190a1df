using System.Linq;

/// <summary>
/// Nothing is encoded: the Counter value is never written or read, and the size is zero.
/// </summary>
public class CounterPayload2 : IGroupSerializer
{
	private int _counter;

	public int Counter
	{
		get { return this._counter; }
		set { this._counter = value; }
	}

	public CounterPayload2()
	{

	}

	/// <summary>
	/// Serialize CounterPayload2
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] tmp = new byte[this.GroupLength()];
		this.WriteGroup(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize CounterPayload2 to buffer
	/// </summary>
	public int WriteGroup(byte[] buffer, int offset)
	{
		// Writes no bytes and returns the offset unchanged, so Counter does not survive a round
		// trip.
		return offset;
	}

	/// <summary>
	/// Deserialize CounterPayload2 from buffer
	/// </summary>
	public static CounterPayload2 FromBytes(byte[] buffer)
	{
		return CounterPayload2.FromBytesAt(buffer, 0);
	}

	/// <summary>
	/// Deserialize CounterPayload2 from buffer
	/// </summary>
	public static CounterPayload2 FromBytesAt(byte[] buffer, int offset)
	{
		var obj = new CounterPayload2();
		obj.ReadGroup(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize CounterPayload2 from buffer
	/// </summary>
	public int ReadGroup(byte[] buffer, int offset)
	{
		// Reads nothing; Counter keeps its default of zero after deserializing.
		return offset;
	}

	/// <summary>
	/// Get the size of CounterPayload2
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
