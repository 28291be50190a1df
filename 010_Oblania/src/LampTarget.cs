/*
 * Encodes a lamp target as a two-byte id, then a position block, then an options value, and
 * decodes it in the same order. MatrixLength follows that sequence so that ToBytes can allocate an
 * array exactly as long as WriteMatrix fills.
 */
using System.Text;

public class LampTarget : IMatrixSerializer
{
	private ushort id;
	private CodecBlock position;
	private EnumCodec.SetLampStateOptions options;
	public ushort Id
	{
		get { 
			return id; 
		} 
		set { 
			id = value; 
		} 
	}
	public CodecBlock Position
	{
		get { 
			return position; 
		} 
		set { 
			position = value; 
		} 
	}
	public EnumCodec.SetLampStateOptions Options
	{
		get { 
			return options; 
		} 
		set { 
			options = value; 
		} 
	}
	/// <summary>
	/// Position is created here so that ReadMatrix has a block to fill in place. Id and options are
	/// set through out parameters and need no setup.
	/// </summary>
	public LampTarget ()
	{
		position = new  CodecBlock();
	}
	public LampTarget (ushort targetId, CodecBlock targetPosition, EnumCodec.SetLampStateOptions targetOptions)
	{
		id = targetId;
		position = targetPosition;
		options = targetOptions;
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
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Id);
		offset = Position.WriteVector (buffer, offset);
		offset = EnumCodec.WriteLampStateOptions (buffer, offset, Options);
		return offset;
	}
	public static  LampTarget FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  LampTarget FromBytes (byte[] data, int offset)
	{
		 LampTarget result = new  LampTarget();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out id);
		offset = Position.ReadVector (buffer, offset);
		offset = EnumCodec.ReadLampStateOptions (buffer, offset, out options);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		// Counts 2 bytes for the id, then the block's own length, then the options size for the
		// current value. For example, a 6-byte block with 1-byte options gives 2+6+1 = 9.
		length += 2;
		length += Position.VectorLength ();
		length += EnumCodec.GetLampStateOptionsLength (Options);
		return length;
	}
	public override string 
	 ToString ()
	{
		// The text is built from StringLookup entries placed between the id and the own text of
		// the block and the options.
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (92696);
		text = text + StringLookup.GetString (23326) + Id.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (95259);
		text += Position.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92685);
		text += Options.ToString ();
		text += StringLookup.GetString (24020);
		return text;
	}
}
