/*
 * Encodes a one-byte kind, a two-byte value and a FixedBlock8 detail, in that order, and decodes
 * them the same way. Each step writes or reads at the offset returned by the step before.
 * MatrixLength counts 1 + 2 plus the detail's GetSize, so a 3-byte prefix always comes before the
 * detail.
 */
using System.Text;

public class TaggedRecord3 : IMatrixSerializer
{
	private byte kind;
	private ushort value;
	private FixedBlock8 detail;
	public byte Kind
	{
		get { 
			return kind; 
		} 
		set { 
			kind = value; 
		} 
	}
	public ushort Value
	{
		get { 
			return this.value; 
		} 
		// In the setter, this.value names the field and value names the incoming argument.
		set { 
			this.value = value; 
		} 
	}
	public FixedBlock8 Detail
	{
		get { 
			return detail; 
		} 
		set { 
			detail = value; 
		} 
	}
	/// <summary>
	/// Detail is created here because ReadMatrix fills it in place through ReadFrom.
	/// </summary>
	public TaggedRecord3 ()
	{
		detail = new  FixedBlock8();
	}
	public TaggedRecord3 (byte recordKind, ushort recordValue, FixedBlock8 recordDetail)
	{
		kind = recordKind;
		value = recordValue;
		detail = recordDetail;
	}
	public  byte[]
	 ToBytes ()
	{
		 byte[] bytes = new  byte[MatrixLength ()];
		WriteMatrix (bytes, 0);
		return bytes;
	}
	public  int
	 WriteMatrix (byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteByte (buffer, offset, Kind);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Value);
		offset = Detail.WriteTo (buffer, offset);
		return offset;
	}
	public static  TaggedRecord3 FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  TaggedRecord3 FromBytes (byte[] data, int offset)
	{
		 TaggedRecord3 result = new  TaggedRecord3();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		// Kind and value go straight into their fields through out parameters. Only the detail
		// block is read into an existing object.
		offset = BigEndianCodec.ReadByte (buffer, offset, out kind);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out value);
		offset = Detail.ReadFrom (buffer, offset);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		length++;
		length += 2;
		length += Detail.GetSize ();
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (22349);
		text = text + StringLookup.GetString (23326) + Kind.ToString (StringLookup.GetString (23495));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (93987);
		text = text + StringLookup.GetString (23326) + Value.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (93995);
		text += Detail.ToString ();
		text += StringLookup.GetString (24020);
		return text;
	}
}
