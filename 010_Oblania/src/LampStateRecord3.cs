/*
 * Encodes a lamp-state record made of a Record3 header, then three two-byte values, a position
 * block, an options value and a one-byte mode. Writing, reading and sizing visit the fields in
 * this order, and each step continues at the offset the previous one returned. FlaggedLampState
 * embeds this record and places its flag byte right after it. Any change to the field list here
 * therefore moves that byte as well.
 */
using System.Text;

public class LampStateRecord3 : IMatrixSerializer
{
	private Record3 header;
	private ushort firstValue;
	private ushort secondValue;
	private ushort thirdValue;
	private CodecBlock position;
	private EnumCodec.SetLampStateOptions options;
	private byte mode;
	public Record3 Header
	{
		get { 
			return header; 
		} 
		set { 
			header = value; 
		} 
	}
	public ushort FirstValue
	{
		get { 
			return firstValue; 
		} 
		set { 
			firstValue = value; 
		} 
	}
	public ushort SecondValue
	{
		get { 
			return secondValue; 
		} 
		set { 
			secondValue = value; 
		} 
	}
	public ushort ThirdValue
	{
		get { 
			return thirdValue; 
		} 
		set { 
			thirdValue = value; 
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
	public byte Mode
	{
		get { 
			return mode; 
		} 
		set { 
			mode = value; 
		} 
	}
	/// <summary>
	/// Both nested objects are created here because ReadMatrix reads into the existing Header and
	/// Position rather than replacing them.
	/// </summary>
	public LampStateRecord3 ()
	{
		header = new  Record3();
		position = new  CodecBlock();
	}
	public LampStateRecord3 (Record3 recordHeader, ushort first, ushort second, ushort third, CodecBlock recordPosition, EnumCodec.SetLampStateOptions recordOptions, byte recordMode)
	{
		header = recordHeader;
		firstValue = first;
		secondValue = second;
		thirdValue = third;
		position = recordPosition;
		options = recordOptions;
		mode = recordMode;
	}
	public  byte[]
	 ToBytes ()
	{
		 byte[] bytes = new  byte[MatrixLength ()];
		WriteMatrix (bytes, 0);
		return bytes;
	}
	/// <summary>
	/// Writes into a buffer supplied by the caller, starting at offset, and returns the offset
	/// after the mode byte. The buffer must already hold at least MatrixLength bytes from offset,
	/// which ToBytes ensures by sizing its array that way.
	/// </summary>
	public  int
	 WriteMatrix (byte[] buffer, int offset)
	{
		offset = Header.WriteTo (buffer, offset);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, FirstValue);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, SecondValue);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, ThirdValue);
		offset = Position.WriteVector (buffer, offset);
		offset = EnumCodec.WriteLampStateOptions (buffer, offset, Options);
		offset = BigEndianCodec.WriteByte (buffer, offset, Mode);
		return offset;
	}
	public static  LampStateRecord3 FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  LampStateRecord3 FromBytes (byte[] data, int offset)
	{
		 LampStateRecord3 result = new  LampStateRecord3();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		// The header is read first, and the offset it returns decides where the three values
		// start, because its size comes from Header.GetSize and is not fixed in this class.
		offset = Header.ReadFrom (buffer, offset);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out firstValue);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out secondValue);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out thirdValue);
		offset = Position.ReadVector (buffer, offset);
		offset = EnumCodec.ReadLampStateOptions (buffer, offset, out options);
		offset = BigEndianCodec.ReadByte (buffer, offset, out mode);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		// Header size, plus 6 for the three two-byte values, the block's VectorLength, the options
		// size for the current Options and 1 for mode. A 4-byte header, a 6-byte block and 1-byte
		// options would give 4+6+6+1+1 = 18.
		length += Header.GetSize ();
		length += 2;
		length += 2;
		length += 2;
		length += Position.VectorLength ();
		length += EnumCodec.GetLampStateOptionsLength (Options);
		length++;
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (92774);
		text += Header.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92696);
		text = text + StringLookup.GetString (23326) + FirstValue.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (17202);
		text = text + StringLookup.GetString (23326) + SecondValue.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (21918);
		text = text + StringLookup.GetString (23326) + ThirdValue.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (95259);
		text += Position.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92685);
		text += Options.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92948);
		text = text + StringLookup.GetString (23326) + Mode.ToString (StringLookup.GetString (23495));
		text += StringLookup.GetString (24020);
		return text;
	}
}
