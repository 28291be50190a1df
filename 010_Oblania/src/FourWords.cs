/// <summary>
/// Holds a fixed group of four 32-bit words and moves them to and from a byte array through
/// BigEndianCodec. It handles one word after another, and each call returns the offset where the
/// next word starts. GetSize reports a constant 16 bytes.
/// </summary>
public class FourWords
{
	public const uint WordCount = 4;
	private uint[] words;
	public uint[] Words { get { return words; } set { words = value; }}
	public FourWords ()
	{
		words = new uint[4];
	}

	public FourWords (uint[] initialWords)
	{
		// Keeps the caller's array itself, so that array must have at least WordCount entries for
		// WriteTo and ReadFrom to stay in bounds.
		words = initialWords;
	}


	public byte[] ToBytes()
	{

		byte[] setTemp = new byte[GetSize ()];


		WriteTo(setTemp, 0);


		return setTemp;
	}

	public int WriteTo (byte[] buffer, int offset)
	{
		for (int i = 0 ; i < WordCount ; ++i)
		{
			offset = BigEndianCodec.WriteUInt32 (buffer, offset, Words [i]);
		}
		return offset;
	}


	public static FourWords FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static FourWords FromBytesAt (byte[] data, int offset)
	{
		var setTemp = new FourWords ();
		setTemp.ReadFrom (data, offset);
		return setTemp;
	}

	public int ReadFrom (byte[] buffer, int offset)
	{
		for (int i = 0 ; i < WordCount ; ++i)
		{
			offset = BigEndianCodec.ReadUInt32 (buffer, offset, out words [i]);
		}
		return offset;
	}






	public int GetSize()
	{
		int ret = 0;
		ret += 16; // WordCount*4 = 16  // Words[WordCount]
		return ret;
	}





	public override string ToString()
	{
		string sbSummary = "";

		sbSummary += "{";
		string cSep = "";

		sbSummary += cSep;
		sbSummary += "\"" + "Words" + "\"" + ":" + "[";
		cSep = "";
		for (int i = 0 ; i < WordCount ; i++) {
			sbSummary += cSep;
			sbSummary = sbSummary + "\"" + Words [i].ToString ("X#");
			cSep = ",";
		}
		sbSummary += "]";

		sbSummary += "}";


		return sbSummary;
	}

};
