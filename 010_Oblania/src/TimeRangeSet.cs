/*
 * Serializes exactly 16 time ranges back to back with no count prefix, so the reader and the
 * writer must agree on that fixed slot count.
 */
using System.Text;

public class TimeRangeSet
{
	public const uint SlotCount = 16u;
	private TimeRange[] ranges;

	#region Properties
	public TimeRange[] Ranges
	{
		get { return ranges; }
		set { this.ranges = value; }
	}
	#endregion

	#region Constructors and Factories
	public TimeRangeSet() {
		// Fills every slot so that Parse can read each range in place.
		ranges = new TimeRange[16];
		for (int i = 0; i < Ranges.Length; ++i) {
			Ranges[i] = new TimeRange();
		}
	}

	/// <summary>
	/// The loops always visit indices 0 to 15, so this array must have at least 16 non-null
	/// entries.
	/// </summary>
	public TimeRangeSet(TimeRange[] ranges) {
		this.ranges = ranges;
	}
	#endregion

	public byte[] ToBytes() {
		var bytes = new byte[this.GetSize()];
		this.Write(bytes, 0);
		return bytes;
	}

	public int Write(byte[] dst, int offset) {
		for (int i = 0; i < 16; ++i) {
			offset = this.Ranges[i].Write(dst, offset);
		}

		return offset;
	}

	public static TimeRangeSet Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static TimeRangeSet Parse(byte[] src, int offset) {
		var data = new TimeRangeSet();
		data.Read(src, offset);
		return data;
	}

	public int Read(byte[] src, int offset) {
		for (int i = 0; i < 16; ++i) {
			offset = this.Ranges[i].Read(src, offset);
		}

		return offset;
	}

	/// <summary>
	/// Each range adds 8 bytes plus its descriptor's column length, so the total is 128 plus the
	/// sum of those column lengths.
	/// </summary>
	public int GetSize() {
		int size = 0;
		for (int i = 0; i < 16; ++i) {
			size += this.Ranges[i].GetSize();
		}

		return size;
	}

	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(22051);
		string separator = StringLookup.GetString(23497);
		for (int i = 0; i < 16; ++i) {
			output += separator;
			output += Ranges[i].ToString();
			separator = StringLookup.GetString(23589);
		}
		output += StringLookup.GetString(23479);
		output += StringLookup.GetString(24020);
		return output;
	}
}
