/// <summary>
/// Encodes a Message4 header, a 16-bit count and then that many ShowInstruction entries back to
/// back, each entry sized by its own tag and content. WriteStream, ReadStream and StreamLength walk
/// the first Count items in the same order, so Items must hold at least Count entries.
/// </summary>
public class ShowInstructionList : IStreamSerializer
{
	public const uint MaxCount = 65535;
	private Message4 header;
	private ushort count;
	private ShowInstruction[] items;
	public Message4 Header { get { return header; } set { header = value; }}
	public ushort Count { get { return count; } set { count = value; }}
	public ShowInstruction[] Items { get { return items; } set { items = value; }}
	public ShowInstructionList ()
	{
		header = new Message4 ();
		// Preallocating all 65535 slots, the most a 16-bit count can name, lets ReadStream fill
		// Items in place whatever count arrives. Each slot has null content until it is read.
		items = new ShowInstruction [65535];
		for (int i = 0 ; i < Items.Length ; i++)
		{
			Items [i] = new ShowInstruction ();
		}
	}

	public ShowInstructionList (Message4 initialHeader, ushort initialCount, ShowInstruction[] initialItems)
	{
		header = initialHeader;
		count = initialCount;
		items = initialItems;
	}


	public byte[] ToBytes()
	{

		byte[] setTemp = new byte[StreamLength ()];


		WriteStream(setTemp, 0);


		return setTemp;
	}

	public int WriteStream (byte[] buffer, int offset)
	{
		offset = Header.WriteTo (buffer, offset);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Count);
		// Because Count is a ushort, it never exceeds MaxCount, so the loop runs exactly Count
		// times; a count of 3 writes items 0, 1 and 2.
		for (int i = 0 ; (i < Count) && (i < MaxCount) ; ++i)
		{
			offset = Items [i].WriteStream(buffer, offset);
		}
		return offset;
	}


	public static ShowInstructionList FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static ShowInstructionList FromBytesAt (byte[] data, int offset)
	{
		var setTemp = new ShowInstructionList ();
		setTemp.ReadStream (data, offset);
		return setTemp;
	}

	public int ReadStream (byte[] buffer, int offset)
	{
		offset = Header.ReadFrom (buffer, offset);
		// The count read here, not the array length, decides how many entries follow; preallocated
		// slots beyond it keep their earlier state.
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out count);
		for (int i = 0 ; (i < Count) && (i < MaxCount) ; ++i)
		{
			offset = Items [i].ReadStream(buffer, offset);
		}
		return offset;
	}






	public int StreamLength()
	{
		int ret = 0;
		ret += Header.GetSize(); // Header
		ret += 2; // BigEndianCodec.WriteUInt16 // Count
		{
			for (int ix1 = 0; (ix1 < Count) && (ix1 < MaxCount); ix1++)
			{
				ret += Items[ix1].StreamLength();
			}
		} // Items[MaxCount]
		return ret;
	}





	public override string ToString()
	{
		string sbSummary = "";

		sbSummary += "{";
		string cSep = "";

		sbSummary += cSep;
		sbSummary += "\"" + "Header" + "\"" + ":" + Header.ToString ();
		cSep = ",";

		sbSummary += cSep;
		sbSummary = sbSummary + "\"" + "Count" + "\"" + ":" + Count.ToString ("#");
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "Items" + "\"" + ":" + "[";
		cSep = "";
		for (int i = 0 ; i < Count ; i++) {
			sbSummary += cSep;
			sbSummary += Items [i].ToString ();
			cSep = ",";
		}
		sbSummary += "]";

		sbSummary += "}";


		return sbSummary;
	}

};
