/*
 * Encodes and decodes a set of fixed-layout records to and from byte arrays, each through the same
 * shape. serialLength computes the exact size, ToBytes allocates that many bytes and calls
 * serialize at offset 0, and FromBytes/FromBytesAt build an empty instance and call deserialize on
 * it. serialize and deserialize take an offset and return the offset just past what they wrote or
 * read, so nested records and primitive codec calls chain one after another. PcalCommand is a
 * tagged union whose payload depends on its command value, and the buffer records carry a length
 * byte followed by a capped run of data bytes. ToString builds text from lookup strings and each
 * field's value.
 */
using System;
using System.Linq;
using System.Security;
using System.Text;
using kPcalCommands = EnumCodec.TPCALCommand;

/// <summary>
/// Holds one command tag plus a payload field for each kind of command. Only the field matching
/// Command is written, read, measured or printed, so the other payload fields can be left unset.
/// </summary>
public class PcalCommand : IRecordSerializer
{
	/// <summary>
	/// Matches the 16-byte page run that serialize, deserialize and serialLength hard-code for
	/// ReadMTPPage.
	/// </summary>
	public const uint MtpPageSize = 16;
	private EnumCodec.TPCALCommand command;
	private byte[] pageData;
	private ushort measurementValue;
	private PageBlock xDataPayload;
	private ByteCountedBlock otpPayload;
	private ChannelTuning writeStatusPayload;
	public EnumCodec.TPCALCommand Command
	{
		get { return command; }
		set { command = value; }
	}
	public byte[] PageData
	{
		get { return pageData; }
		set { pageData = value; }
	}
	public ushort MeasurementValue
	{
		get { return measurementValue; }
		set { measurementValue = value; }
	}
	public PageBlock XDataPayload
	{
		get { return xDataPayload; }
		set { xDataPayload = value; }
	}
	public ByteCountedBlock OtpPayload
	{
		get { return otpPayload; }
		set { otpPayload = value; }
	}
	public ChannelTuning WriteStatusPayload
	{
		get { return writeStatusPayload; }
		set { writeStatusPayload = value; }
	}
	/// <summary>
	/// Allocates every payload, including the 16-byte page array, so that deserialize can read into
	/// existing objects for whatever command tag it finds. FromBytesAt relies on this constructor.
	/// </summary>
	public PcalCommand()
	{
		pageData = new byte[16];
		xDataPayload = new PageBlock();
		otpPayload = new ByteCountedBlock();
		writeStatusPayload = new ChannelTuning();
	}
	/// <summary>
	/// Each of these constructors sets the command and a single payload, leaving the other payload
	/// fields null. The command should be the one whose switch case uses that payload.
	/// </summary>
	public PcalCommand( EnumCodec.TPCALCommand commandValue, byte[] pageBytes )
	{ command = commandValue;
		pageData = pageBytes;
	}
	public PcalCommand( EnumCodec.TPCALCommand commandValue, ushort measurement )
	{ command = commandValue;
		measurementValue = measurement;
	}
	public PcalCommand( EnumCodec.TPCALCommand commandValue, PageBlock xData )
	{ command = commandValue;
		xDataPayload = xData;
	}
	public PcalCommand( EnumCodec.TPCALCommand commandValue, ByteCountedBlock otp )
	{ command = commandValue;
		otpPayload = otp;
	}
	public PcalCommand( EnumCodec.TPCALCommand commandValue, ChannelTuning writeStatus )
	{ command = commandValue;
		writeStatusPayload = writeStatus;
	}
	/// <summary>
	/// The buffer is sized by serialLength, so serialize and serialLength must cover the same bytes
	/// for every command or the writes run past the end of the array.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	/// <summary>
	/// Writes the tag first, then the payload picked by that tag, and returns the offset after the
	/// last byte. ReadMTPPage takes 16 bytes from PageData, which must hold at least 16, and
	/// ReadColorTuneMeasurement takes two bytes.
	/// </summary>
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		_cgen_offset = EnumCodec.WritePcalCommand( _cgen_dest, _cgen_offset, Command );
		// Commands with no payload case here, like DisableColorTune and ForceColorTuneState,
		// produce the tag alone.
		switch ( Command )
		{
			case kPcalCommands.kPCALCommand_ReadMTPPage:
				for ( int i = 0; i < 16; i++ )
				{
					_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, PageData[i] );
				}
				break;
			case kPcalCommands.kPCALCommand_ReadColorTuneMeasurement:
				_cgen_offset = BigEndianCodec.WriteUInt16( _cgen_dest, _cgen_offset, MeasurementValue );
				break;
			case kPcalCommands.kPCALCommand_ReadXData:
				_cgen_offset = XDataPayload.serialize( _cgen_dest, _cgen_offset );
				break;
			case kPcalCommands.kPCALCommand_ReadOTP:
				_cgen_offset = OtpPayload.serialize( _cgen_dest, _cgen_offset );
				break;
			case kPcalCommands.kPCALCommand_GetOTPWriteStatus:
				_cgen_offset = WriteStatusPayload.serialize( _cgen_dest, _cgen_offset );
				break;
			case kPcalCommands.kPCALCommand_DisableColorTune:
				break;
			case kPcalCommands.kPCALCommand_ForceColorTuneState:
				break;
		}
		return _cgen_offset;
	}
	public static PcalCommand FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static PcalCommand FromBytesAt( byte[] bytes, int offset )
	{ PcalCommand a = new PcalCommand(); a.deserialize( bytes, offset ); 
		return a; }
	/// <summary>
	/// Mirrors serialize: the tag that is read decides which payload follows, so a stream can only
	/// be decoded in the same order it was written. Values are stored straight into the existing
	/// fields and payload objects.
	/// </summary>
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		_cgen_offset = EnumCodec.ReadPcalCommand( _cgen_src, _cgen_offset, out command );
		switch ( Command )
		{
			// Reads into pageData in place, so this instance must already hold a 16-slot array, as
			// the parameterless constructor provides.
			case kPcalCommands.kPCALCommand_ReadMTPPage:
				for ( int i = 0; i < 16; i++ )
				{
					_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out pageData[i] );
				}
				break;
			case kPcalCommands.kPCALCommand_ReadColorTuneMeasurement:
				_cgen_offset = BigEndianCodec.ReadUInt16( _cgen_src, _cgen_offset, out measurementValue );
				break;
			case kPcalCommands.kPCALCommand_ReadXData:
				_cgen_offset = XDataPayload.deserialize( _cgen_src, _cgen_offset );
				break;
			case kPcalCommands.kPCALCommand_ReadOTP:
				_cgen_offset = OtpPayload.deserialize( _cgen_src, _cgen_offset );
				break;
			case kPcalCommands.kPCALCommand_GetOTPWriteStatus:
				_cgen_offset = WriteStatusPayload.deserialize( _cgen_src, _cgen_offset );
				break;
			case kPcalCommands.kPCALCommand_DisableColorTune:
				break;
			case kPcalCommands.kPCALCommand_ForceColorTuneState:
				break;
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Adds the tag length to the payload length for the current command. For example,
	/// ReadColorTuneMeasurement gives the tag length plus 2, and DisableColorTune gives the tag
	/// length alone.
	/// </summary>
	public int serialLength()
	{
		int a = 0;
		// The command is passed in, so the tag's size comes from EnumCodec for this value rather
		// than being assumed.
		a += EnumCodec.GetPcalCommandLength( Command );
		switch ( Command )
		{
			case kPcalCommands.kPCALCommand_ReadMTPPage:
				a += 16;
				break;
			case kPcalCommands.kPCALCommand_ReadColorTuneMeasurement:
				a += 2;
				break;
			case kPcalCommands.kPCALCommand_ReadXData:
				a += XDataPayload.serialLength();
				break;
			case kPcalCommands.kPCALCommand_ReadOTP:
				a += OtpPayload.serialLength();
				break;
			case kPcalCommands.kPCALCommand_GetOTPWriteStatus:
				a += WriteStatusPayload.serialLength();
				break;
			case kPcalCommands.kPCALCommand_DisableColorTune:
				break;
			case kPcalCommands.kPCALCommand_ForceColorTuneState:
				break;
		}
		return a;
	}
	/// <summary>
	/// Lists the command, then only the payload that belongs to it. Tags without a payload get
	/// nothing after the command name.
	/// </summary>
	public override string ToString()
	{
		string a = StringLookup.GetString( 23614 );
		a += StringLookup.GetString( 23612 );
		a += Command.ToString();
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 20540 );
		switch ( Command )
		{
			case kPcalCommands.kPCALCommand_ReadMTPPage:
				a += StringLookup.GetString( 19649 );
				{
					// The separator starts as one lookup string and changes after the first byte,
					// so the first element gets a different lead-in from the rest.
					string separator = StringLookup.GetString( 23497 );
					for ( int i = 0; i < 16; i++ )
					{
						a += separator;
						a = a + StringLookup.GetString( 23326 ) + PageData[i].ToString( StringLookup.GetString( 23495 ) );
						separator = StringLookup.GetString( 23589 );
					}
				}
				a += StringLookup.GetString( 23479 );
				break;
			case kPcalCommands.kPCALCommand_ReadColorTuneMeasurement:
				a += StringLookup.GetString( 19856 );
				a = a + StringLookup.GetString( 23326 ) + MeasurementValue.ToString( StringLookup.GetString( 23325 ) );
				break;
			case kPcalCommands.kPCALCommand_ReadXData:
				a += StringLookup.GetString( 19963 );
				a += XDataPayload.ToString();
				break;
			case kPcalCommands.kPCALCommand_ReadOTP:
				a += StringLookup.GetString( 19785 );
				a += OtpPayload.ToString();
				break;
			case kPcalCommands.kPCALCommand_GetOTPWriteStatus:
				a += StringLookup.GetString( 19842 );
				a += WriteStatusPayload.ToString();
				break;
			case kPcalCommands.kPCALCommand_DisableColorTune:
				break;
			case kPcalCommands.kPCALCommand_ForceColorTuneState:
				break;
		}
		a += StringLookup.GetString( 24020 );
		return a;
	}
}
/// <summary>
/// Wraps one LightingFrame and hands every step (writing, reading and sizing) to that frame, so the
/// record's size and layout are exactly those of LightingFrame.
/// </summary>
public class ColorTuneData : IRecordSerializer
{
	private LightingFrame data;

	public LightingFrame Data
	{
		get { return data; }
		set { data = value; }
	}
	public ColorTuneData()
	{
		data = new LightingFrame();
	}
	public ColorTuneData( LightingFrame frame )
	{ data = frame;
	}
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		_cgen_offset = Data.WriteTo( _cgen_dest, _cgen_offset );
		return _cgen_offset;
	}
	public static ColorTuneData FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static ColorTuneData FromBytesAt( byte[] bytes, int offset )
	{ ColorTuneData a = new ColorTuneData(); a.deserialize( bytes, offset ); 
		return a; }
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		// Reads into the frame already held in Data, which the parameterless constructor
		// allocates.
		_cgen_offset = Data.ReadFrom( _cgen_src, _cgen_offset );
		return _cgen_offset;
	}
	public int serialLength()
	{ int a = 0; a += Data.GetSize(); return a;
	}
	public override string ToString()
	{ string a = StringLookup.GetString( 23614 ); a += StringLookup.GetString( 20081 ); a += Data.ToString(); a += StringLookup.GetString( 24020 ); return a; }
}
/// <summary>
/// Value is kept only in memory. serialLength is zero, serialize and deserialize return the offset
/// unchanged, and ToBytes yields an empty array.
/// </summary>
public class IntPayload : IRecordSerializer
{
	private int payloadValue;

	public int Value
	{
		get { return payloadValue; }
		set { payloadValue = value; }
	}
	public IntPayload()
	{
	}
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		return _cgen_offset;
	}
	public static IntPayload FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static IntPayload FromBytesAt( byte[] bytes, int offset )
	{ IntPayload a = new IntPayload(); a.deserialize( bytes, offset ); 
		return a; }
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		return _cgen_offset;
	}
	public int serialLength()
	{ int a = 0; return a;
	}
	public override string ToString()
	{ string a = StringLookup.GetString( 23614 ); a += StringLookup.GetString( 24020 ); return a; }
}
/// <summary>
/// Encodes a length byte followed by up to 23 data bytes. The length byte is written exactly as
/// set, but no more than 23 data bytes follow it.
/// </summary>
public class SizedBuffer : IRecordSerializer
{
	public const uint MaxDataLength = 23;
	private byte length;
	private byte[] data;

	public byte Length
	{
		get { return length; }
		set { length = value; }
	}
	public byte[] Data
	{
		get { return data; }
		set { data = value; }
	}
	/// <summary>
	/// The 23-slot default array lets deserialize fill up to the cap without allocating.
	/// </summary>
	public SizedBuffer()
	{
		data = new byte[23];
	}
	/// <summary>
	/// dataBytes must hold at least min(lengthValue, 23) bytes for serialize to read them.
	/// </summary>
	public SizedBuffer( byte lengthValue, byte[] dataBytes )
	{ length = lengthValue;
		data = dataBytes;
	}
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, Length );
		// Stops at Length or 23, whichever is smaller. For example, Length 30 writes the byte 30
		// and then Data[0] through Data[22], 24 bytes in all, which matches serialLength.
		for ( int i = 0; ( ( System.Int64 )( i ) < ( System.Int64 )( Length ) ) && ( ( System.Int64 )( i ) < ( System.Int64 )( 23 ) ); i++ )
		{
			_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, Data[i] );
		}
		return _cgen_offset;
	}
	public static SizedBuffer FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static SizedBuffer FromBytesAt( byte[] bytes, int offset )
	{ SizedBuffer a = new SizedBuffer(); a.deserialize( bytes, offset ); 
		return a; }
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		// The length byte read can exceed 23. The loop then reads only 23 data bytes, matching
		// what serialize emits for the same length, so the returned offset stays aligned with the
		// next record.
		_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out length );
		for ( int i = 0; ( ( System.Int64 )( i ) < ( System.Int64 )( Length ) ) && ( ( System.Int64 )( i ) < ( System.Int64 )( 23 ) ); i++ )
		{
			_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out data[i] );
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Counts one byte for the length plus the capped data count. Length 5 gives 6, and Length 0
	/// gives 1.
	/// </summary>
	public int serialLength()
	{ int a = 0; a += 1; a += ( ( System.Int32 )( System.Math.Min( Length, MaxDataLength ) ) ); return a;
	}
	public override string ToString()
	{
		string a = StringLookup.GetString( 23614 );
		a += StringLookup.GetString( 22143 );
		a = a + StringLookup.GetString( 23326 ) + Length.ToString( StringLookup.GetString( 23495 ) );
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 22051 );
		{
			string separator = StringLookup.GetString( 23497 );
			int i;
			// Unlike serialize, this loop is not capped at 23; it stops at Length or at the end
			// of Data, whichever comes first.
			for ( i = 0; ( ( System.Int64 )( i ) < ( System.Int64 )( Length ) ) && ( i < Data.Length ); i++ )
			{
				a += separator;
				a = a + StringLookup.GetString( 23326 ) + Data[i].ToString( StringLookup.GetString( 23495 ) );
				separator = StringLookup.GetString( 23589 );
			}
		}
		a += StringLookup.GetString( 23479 );
		a += StringLookup.GetString( 24020 );
		return a;
	}
}
/// <summary>
/// Uses the same layout as SizedBuffer, with a two-byte Id ahead of the length byte and a cap of 22
/// data bytes.
/// </summary>
public class SizedBufferWithId : IRecordSerializer
{
	public const uint MaxDataLength = 22;
	private ushort id;
	private byte length;
	private byte[] data;

	public ushort Id
	{
		get { return id; }
		set { id = value; }
	}
	public byte Length
	{
		get { return length; }
		set { length = value; }
	}
	public byte[] Data
	{
		get { return data; }
		set { data = value; }
	}
	public SizedBufferWithId()
	{
		data = new byte[22];
	}
	/// <summary>
	/// dataBytes must hold at least min(lengthValue, 22) bytes for serialize to read them.
	/// </summary>
	public SizedBufferWithId( ushort idValue, byte lengthValue, byte[] dataBytes )
	{ id = idValue;
		length = lengthValue;
		data = dataBytes;
	}
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		_cgen_offset = BigEndianCodec.WriteUInt16( _cgen_dest, _cgen_offset, Id );
		_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, Length );
		for ( int i = 0; ( ( System.Int64 )( i ) < ( System.Int64 )( Length ) ) && ( ( System.Int64 )( i ) < ( System.Int64 )( 22 ) ); i++ )
		{
			_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, Data[i] );
		}
		return _cgen_offset;
	}
	public static SizedBufferWithId FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static SizedBufferWithId FromBytesAt( byte[] bytes, int offset )
	{ SizedBufferWithId a = new SizedBufferWithId(); a.deserialize( bytes, offset ); 
		return a; }
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		_cgen_offset = BigEndianCodec.ReadUInt16( _cgen_src, _cgen_offset, out id );
		_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out length );
		// The data array comes from the parameterless constructor with 22 slots, and the cap of 22
		// keeps this loop inside it.
		for ( int i = 0; ( ( System.Int64 )( i ) < ( System.Int64 )( Length ) ) && ( ( System.Int64 )( i ) < ( System.Int64 )( 22 ) ); i++ )
		{
			_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out data[i] );
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Counts two bytes of Id, one of length, then the capped data. For example, Length 40 gives 2
	/// + 1 + 22 = 25.
	/// </summary>
	public int serialLength()
	{ int a = 0; a += 2; a += 1; a += ( ( System.Int32 )( System.Math.Min( Length, MaxDataLength ) ) ); return a;
	}
	public override string ToString()
	{
		string a = StringLookup.GetString( 23614 );
		a += StringLookup.GetString( 20068 );
		a = a + StringLookup.GetString( 23326 ) + Id.ToString( StringLookup.GetString( 23325 ) );
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 22143 );
		a = a + StringLookup.GetString( 23326 ) + Length.ToString( StringLookup.GetString( 23495 ) );
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 22051 );
		{
			string separator = StringLookup.GetString( 23497 );
			int i;
			// This loop has no cap at 22; it stops at Length or at the end of Data, whichever
			// comes first.
			for ( i = 0; ( ( System.Int64 )( i ) < ( System.Int64 )( Length ) ) && ( i < Data.Length ); i++ )
			{
				a += separator;
				a = a + StringLookup.GetString( 23326 ) + Data[i].ToString( StringLookup.GetString( 23495 ) );
				separator = StringLookup.GetString( 23589 );
			}
		}
		a += StringLookup.GetString( 23479 );
		a += StringLookup.GetString( 24020 );
		return a;
	}
}
/// <summary>
/// Field order on the wire is Target, Options, Duration, Fade. serialize, deserialize and
/// serialLength must all keep that same order.
/// </summary>
public class SetLampStateRequest : IRecordSerializer, SerializableBase
{
	private CodecBlock target;
	private EnumCodec.SetLampStateOptions options;
	private uint duration;
	private EnumCodec.FadeType fade;

	public CodecBlock Target
	{
		get { return target; }
		set { target = value; }
	}
	public EnumCodec.SetLampStateOptions Options
	{
		get { return options; }
		set { options = value; }
	}
	public uint Duration
	{
		get { return duration; }
		set { duration = value; }
	}
	public EnumCodec.FadeType Fade
	{
		get { return fade; }
		set { fade = value; }
	}
	public SetLampStateRequest()
	{
		// Target is allocated here so deserialize can read into it. Options, duration and fade
		// start at their defaults.
		target = new CodecBlock();
	}
	public SetLampStateRequest( CodecBlock targetValue, EnumCodec.SetLampStateOptions optionsValue, uint durationValue, EnumCodec.FadeType fadeValue )
	{ target = targetValue;
		options = optionsValue;
		duration = durationValue;
		fade = fadeValue;
	}
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		_cgen_offset = Target.WriteVector( _cgen_dest, _cgen_offset );
		_cgen_offset = EnumCodec.WriteLampStateOptions( _cgen_dest, _cgen_offset, Options );
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Duration );
		_cgen_offset = EnumCodec.WriteFadeType( _cgen_dest, _cgen_offset, Fade );
		return _cgen_offset;
	}
	public static SetLampStateRequest FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static SetLampStateRequest FromBytesAt( byte[] bytes, int offset )
	{ SetLampStateRequest a = new SetLampStateRequest(); a.deserialize( bytes, offset ); 
		return a; }
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		_cgen_offset = Target.ReadVector( _cgen_src, _cgen_offset );
		_cgen_offset = EnumCodec.ReadLampStateOptions( _cgen_src, _cgen_offset, out options );
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out duration );
		_cgen_offset = EnumCodec.ReadFadeType( _cgen_src, _cgen_offset, out fade );
		return _cgen_offset;
	}
	/// <summary>
	/// The option and fade sizes come from EnumCodec for the current values, and Duration adds a
	/// fixed 4 bytes as a uint.
	/// </summary>
	public int serialLength()
	{
		int a = 0;
		a += Target.VectorLength();
		a += EnumCodec.GetLampStateOptionsLength( Options );
		a += 4;
		a += EnumCodec.SizeOfFadeType( Fade );
		return a;
	}
	public override string ToString()
	{
		string a = StringLookup.GetString( 23614 );
		a += StringLookup.GetString( 21374 );
		a += Target.ToString();
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 21354 );
		a += Options.ToString();
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 20079 );
		a = a + StringLookup.GetString( 23326 ) + Duration.ToString( StringLookup.GetString( 23549 ) );
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 20056 );
		a += Fade.ToString();
		a += StringLookup.GetString( 24020 );
		return a;
	}
}
/// <summary>
/// Three ushort values written in the order X, Y, Z at two bytes each, six bytes in all.
/// </summary>
public class ColorCoordinates : IRecordSerializer
{
	private ushort x;
	private ushort y;
	private ushort z;

	public ushort X
	{
		get { return x; }
		set { x = value; }
	}
	public ushort Y
	{
		get { return y; }
		set { y = value; }
	}
	public ushort Z
	{
		get { return z; }
		set { z = value; }
	}
	public ColorCoordinates()
	{
	}
	public ColorCoordinates( ushort xValue, ushort yValue, ushort zValue )
	{ x = xValue;
		y = yValue;
		z = zValue;
	}
	public byte[] ToBytes()
	{
		byte[] a = new byte[serialLength()];
		serialize( a, 0 );
		return a;
	}
	public int serialize( byte[] _cgen_dest, int _cgen_offset )
	{
		_cgen_offset = BigEndianCodec.WriteUInt16( _cgen_dest, _cgen_offset, X );
		_cgen_offset = BigEndianCodec.WriteUInt16( _cgen_dest, _cgen_offset, Y );
		_cgen_offset = BigEndianCodec.WriteUInt16( _cgen_dest, _cgen_offset, Z );
		return _cgen_offset;
	}
	public static ColorCoordinates FromBytes( byte[] bytes )
	{ return FromBytesAt( bytes, 0 ); 
	}
	public static ColorCoordinates FromBytesAt( byte[] bytes, int offset )
	{ ColorCoordinates a = new ColorCoordinates(); a.deserialize( bytes, offset ); 
		return a; }
	/// <summary>
	/// Reads back in the same X, Y, Z order as serialize. Changing the order in only one of the two
	/// methods would assign values to the wrong axes.
	/// </summary>
	public int deserialize( byte[] _cgen_src, int _cgen_offset )
	{
		_cgen_offset = BigEndianCodec.ReadUInt16( _cgen_src, _cgen_offset, out x );
		_cgen_offset = BigEndianCodec.ReadUInt16( _cgen_src, _cgen_offset, out y );
		_cgen_offset = BigEndianCodec.ReadUInt16( _cgen_src, _cgen_offset, out z );
		return _cgen_offset;
	}
	public int serialLength()
	{ int a = 0; a += 2; a += 2; a += 2; return a;
	}
	public override string ToString()
	{
		string a = StringLookup.GetString( 23614 );
		a += StringLookup.GetString( 20044 );
		a = a + StringLookup.GetString( 23326 ) + X.ToString( StringLookup.GetString( 23325 ) );
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 20040 );
		a = a + StringLookup.GetString( 23326 ) + Y.ToString( StringLookup.GetString( 23325 ) );
		a += StringLookup.GetString( 23589 );
		a += StringLookup.GetString( 20020 );
		a = a + StringLookup.GetString( 23326 ) + Z.ToString( StringLookup.GetString( 23325 ) );
		a += StringLookup.GetString( 24020 );
		return a;
	}
}
