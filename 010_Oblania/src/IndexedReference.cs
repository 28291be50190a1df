/*
 * Encodes a pair: a Message4 reference followed by a 16-bit index. WriteStream and ReadStream walk
 * the two fields in the same order, passing the offset returned by each step into the next.
 * StreamLength adds 2 to the reference's GetSize, so ToBytes can allocate an exact buffer before
 * writing.
 */
using System;

public class IndexedReference : IStreamSerializer
{
	private Message4 reference;
	private ushort index;
	public Message4 Reference { get { return reference; } set { reference = value; }}
	public ushort Index { get { return index; } set { index = value; }}
	public IndexedReference ()
	{
		reference = new Message4 ();
	}

	public IndexedReference (Message4 initialReference, ushort initialIndex)
	{
		reference = initialReference;
		index = initialIndex;
	}


	public byte[] ToBytes()
	{

		byte[] setTemp = new byte[StreamLength ()];


		WriteStream(setTemp, 0);


		return setTemp;
	}

	public int WriteStream (byte[] buffer, int offset)
	{
		// Reference goes first; ReadStream must read in this same order, or the index would be
		// taken from the reference's bytes.
		offset = Reference.WriteTo (buffer, offset);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Index);
		return offset;
	}


	public static IndexedReference FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static IndexedReference FromBytesAt (byte[] data, int offset)
	{
		var setTemp = new IndexedReference ();
		setTemp.ReadStream (data, offset);
		return setTemp;
	}

	public int ReadStream (byte[] buffer, int offset)
	{
		offset = Reference.ReadFrom (buffer, offset);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out index);
		return offset;
	}






	public int StreamLength()
	{
		int ret = 0;
		ret += Reference.GetSize(); // Reference
		ret += 2; // BigEndianCodec.WriteUInt16 // Index
		return ret;
	}





	public override string ToString()
	{
		string sbSummary = "";

		sbSummary += "{";
		string cSep = "";

		sbSummary += cSep;
		sbSummary += "\"" + "Reference" + "\"" + ":" + Reference.ToString ();
		cSep = ",";

		sbSummary += cSep;
		// With the custom format "#", an Index of 0 prints as an empty string.
		sbSummary = sbSummary + "\"" + "Index" + "\"" + ":" + Index.ToString ("#");

		sbSummary += "}";


		return sbSummary;
	}

};
