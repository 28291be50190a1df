/*
 * Encodes one lamp-state entry as a fixed sequence: a two-byte channel, a one-byte level, a
 * position block, an options value and a one-byte intensity. WriteMatrix and ReadMatrix handle the
 * fields in exactly this order, and MatrixLength adds up the same pieces. Reordering a field in
 * one of these methods means changing all three.
 */
using System.Text;

public class LampStateEntry2 : IMatrixSerializer
{
	private ushort channel;
	private byte level;
	private CodecBlock position;
	private EnumCodec.SetLampStateOptions options;
	private byte intensity;
	public ushort Channel
	{
		get { 
			return channel; 
		} 
		set { 
			channel = value; 
		} 
	}
	public byte Level
	{
		get { 
			return level; 
		} 
		set { 
			level = value; 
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
	public byte Intensity
	{
		get { 
			return intensity; 
		} 
		set { 
			intensity = value; 
		} 
	}
	/// <summary>
	/// Only Position needs creating. ReadMatrix reads into the existing CodecBlock through
	/// ReadVector, while the value fields are filled through out parameters.
	/// </summary>
	public LampStateEntry2 ()
	{
		position = new  CodecBlock();
	}
	public LampStateEntry2 (ushort entryChannel, byte entryLevel, CodecBlock entryPosition, EnumCodec.SetLampStateOptions entryOptions, byte entryIntensity)
	{
		channel = entryChannel;
		level = entryLevel;
		position = entryPosition;
		options = entryOptions;
		intensity = entryIntensity;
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
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Channel);
		offset = BigEndianCodec.WriteByte (buffer, offset, Level);
		// The block writes itself and returns where it ended, and the fields that follow are
		// placed directly after that offset.
		offset = Position.WriteVector (buffer, offset);
		offset = EnumCodec.WriteLampStateOptions (buffer, offset, Options);
		offset = BigEndianCodec.WriteByte (buffer, offset, Intensity);
		return offset;
	}
	public static  LampStateEntry2 FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  LampStateEntry2 FromBytes (byte[] data, int offset)
	{
		 LampStateEntry2 result = new  LampStateEntry2();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out channel);
		offset = BigEndianCodec.ReadByte (buffer, offset, out level);
		offset = Position.ReadVector (buffer, offset);
		// The width of the options value comes from the codec, not a constant. On reading, the
		// codec returns the offset it reached, and the intensity byte is taken from there.
		offset = EnumCodec.ReadLampStateOptions (buffer, offset, out options);
		offset = BigEndianCodec.ReadByte (buffer, offset, out intensity);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		// Adds 2 for the channel, 1 for the level, the block's VectorLength, the options size for
		// the current Options value and 1 for intensity. With a 6-byte block and 1-byte options,
		// for example, that is 2+1+6+1+1 = 11 bytes.
		length += 2;
		length++;
		length += Position.VectorLength ();
		length += EnumCodec.GetLampStateOptionsLength (Options);
		length++;
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (92696);
		text = text + StringLookup.GetString (23326) + Channel.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (93180);
		text = text + StringLookup.GetString (23326) + Level.ToString (StringLookup.GetString (23495));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (95259);
		text += Position.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92685);
		text += Options.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92948);
		text = text + StringLookup.GetString (23326) + Intensity.ToString (StringLookup.GetString (23495));
		text += StringLookup.GetString (24020);
		return text;
	}
}
