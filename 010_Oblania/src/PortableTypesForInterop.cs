/*
 * Each class wraps one or a few values as a record that can be turned into bytes and rebuilt from
 * them, and all follow the same IRecordSerializer shape. ToBytes asks serialLength for the size,
 * allocates exactly that many bytes and calls serialize at offset 0. FromBytes and FromBytesAt
 * create an empty instance and let deserialize fill its fields. serialize and deserialize take a
 * start offset and return the offset reached after their data, so calls can be chained to pack
 * several records into one buffer. Enum fields go through EnumCodec, integers and raw bytes
 * through BigEndianCodec, and nested records through their own serialize or WriteMatrix methods.
 */
using System;

/// <summary>
/// Carries one EnumCodec.InterfaceType. Its encoded size is whatever EnumCodec.GetInterfaceTypeSize
/// reports for the current value, so the buffer length can depend on the value.
/// </summary>
public class InterfaceMessage : IRecordSerializer {
	EnumCodec.InterfaceType _Interface;
	public EnumCodec.InterfaceType Interface {get { return _Interface; } set { _Interface=value; }}

	public InterfaceMessage() {}
	public InterfaceMessage(EnumCodec.InterfaceType _Interface) {
		this._Interface = _Interface;
	}

	/// <summary>
	/// serialLength must match what serialize writes. The array is sized once and filled from
	/// offset 0, so a mismatch would leave unused bytes at the end or write past it.
	/// </summary>
	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		// The returned offset is the position after the encoded enum, and a caller packing more
		// data into the same buffer continues from there.
		_cgen_offset = EnumCodec.WriteInterfaceType ( _cgen_dest, _cgen_offset, Interface );
		return _cgen_offset;
	}
	
	public static InterfaceMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	/// <summary>
	/// The end offset returned by deserialize is dropped here. A caller that needs to know where
	/// the next record begins must call deserialize on its own instance instead.
	/// </summary>
	public static InterfaceMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		InterfaceMessage _cgen_a = new InterfaceMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		// Writes straight into the backing field through out, without going through the property
		// setter.
		_cgen_offset = EnumCodec.ReadInterfaceType ( _cgen_src, _cgen_offset, out _Interface );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += EnumCodec.GetInterfaceTypeSize (Interface);
		return _cgen_ret;
	}
	public override String ToString() {
		// Every ToString in this file starts with entry 23614 and ends with entry 24020, with the
		// field label and value between them.
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(32750);
		// The enum is boxed and formatted with its ToString. This yields the member name, or the
		// number for a value that has no named member.
		_cgen_s += ((object)Interface).ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Fixed-width record holding one uint that is always counted as 4 bytes, whatever its value.
/// </summary>
public class UInt32Message : IRecordSerializer {
	uint _Value;
	public uint Value {get { return _Value; } set { _Value=value; }}

	public UInt32Message() {}
	public UInt32Message(uint _Value) {
		this._Value = _Value;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Value );
		return _cgen_offset;
	}
	
	public static UInt32Message FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static UInt32Message FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		UInt32Message _cgen_a = new UInt32Message ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out _Value );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		// A constant rather than a codec call, so ToBytes always allocates 4 bytes for this
		// record.
		_cgen_ret += 4;   // Value
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(30044);
		// The value is prefixed with entry 23326 and formatted with the format string from entry
		// 23549. Every uint in this file uses the same pair, so changing either entry changes all
		// of them.
		_cgen_s += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Same shape as InterfaceMessage, carrying one EnumCodec.TVerifiedInterpanStatus whose encoded
/// size comes from EnumCodec.GetVerifiedInterpanStatusSize.
/// </summary>
public class InterpanStatusMessage : IRecordSerializer {
	EnumCodec.TVerifiedInterpanStatus _InterpanStatus;
	public EnumCodec.TVerifiedInterpanStatus InterpanStatus {get { return _InterpanStatus; } set { _InterpanStatus=value; }}

	public InterpanStatusMessage() {}
	public InterpanStatusMessage(EnumCodec.TVerifiedInterpanStatus _InterpanStatus) {
		this._InterpanStatus = _InterpanStatus;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteVerifiedInterpanStatus ( _cgen_dest, _cgen_offset, InterpanStatus );
		return _cgen_offset;
	}
	
	public static InterpanStatusMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static InterpanStatusMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		InterpanStatusMessage _cgen_a = new InterpanStatusMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadVerifiedInterpanStatus ( _cgen_src, _cgen_offset, out _InterpanStatus );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += EnumCodec.GetVerifiedInterpanStatusSize (InterpanStatus);
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(22354);
		_cgen_s += ((object)InterpanStatus).ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Two-byte counterpart of UInt32Message: serialLength is fixed at 2 and the value goes through the
/// 16-bit codec calls.
/// </summary>
public class UInt16Message : IRecordSerializer {
	ushort _Value;
	public ushort Value {get { return _Value; } set { _Value=value; }}

	public UInt16Message() {}
	public UInt16Message(ushort _Value) {
		this._Value = _Value;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16( _cgen_dest, _cgen_offset, Value );
		return _cgen_offset;
	}
	
	public static UInt16Message FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static UInt16Message FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		UInt16Message _cgen_a = new UInt16Message ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		// serialLength's constant 2 is the number of bytes this read is expected to consume. The
		// two must stay in step.
		_cgen_offset = BigEndianCodec.ReadUInt16( _cgen_src, _cgen_offset, out _Value );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += 2;   // Value
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(20607);
		// Uses format entry 23325 instead of the 23549 used for uint values, so a 16-bit value can
		// be rendered differently from a 32-bit one.
		_cgen_s += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Five uints laid out one after another in declaration order, counted at 4 bytes each for 20 bytes
/// in all. SpiDebugCommandMessage embeds it as a payload.
/// </summary>
public class FiveUInt32Message : IRecordSerializer {
	uint _Value1;
	uint _Value2;
	uint _Value3;
	uint _Value4;
	uint _Value5;

	public uint Value1 {get { return _Value1; } set { _Value1=value; }}
	public uint Value2 {get { return _Value2; } set { _Value2=value; }}
	public uint Value3 {get { return _Value3; } set { _Value3=value; }}
	public uint Value4 {get { return _Value4; } set { _Value4=value; }}
	public uint Value5 {get { return _Value5; } set { _Value5=value; }}

	public FiveUInt32Message() {}
	public FiveUInt32Message(uint _Value1, uint _Value2, uint _Value3, uint _Value4, uint _Value5) {
		this._Value1 = _Value1;
		this._Value2 = _Value2;
		this._Value3 = _Value3;
		this._Value4 = _Value4;
		this._Value5 = _Value5;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	/// <summary>
	/// The order Value1 to Value5 here must stay identical to deserialize, because reordering
	/// either side swaps fields on the wire without any error. Starting at offset 10, with each
	/// write advancing the 4 bytes serialLength counts, the values land at 10, 14, 18, 22 and 26,
	/// and 30 is returned.
	/// </summary>
	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Value1 );
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Value2 );
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Value3 );
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Value4 );
		_cgen_offset = BigEndianCodec.WriteUInt32( _cgen_dest, _cgen_offset, Value5 );
		return _cgen_offset;
	}
	
	public static FiveUInt32Message FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static FiveUInt32Message FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		FiveUInt32Message _cgen_a = new FiveUInt32Message ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out _Value1 );
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out _Value2 );
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out _Value3 );
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out _Value4 );
		_cgen_offset = BigEndianCodec.ReadUInt32( _cgen_src, _cgen_offset, out _Value5 );
		return _cgen_offset;
	}
	/// <summary>
	/// Adds up to 20. Keep it in step with the number of writes in serialize.
	/// </summary>
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += 4;   // Value1
		_cgen_ret += 4;   // Value2
		_cgen_ret += 4;   // Value3
		_cgen_ret += 4;   // Value4
		_cgen_ret += 4;   // Value5
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(30016);
		// Values are separated by entry 23589. The last value is followed directly by the closing
		// entry 24020 instead.
		_cgen_s += StringLookup.GetString(23326) + Value1.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(30013);
		_cgen_s += StringLookup.GetString(23326) + Value2.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(29999);
		_cgen_s += StringLookup.GetString(23326) + Value3.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(29979);
		_cgen_s += StringLookup.GetString(23326) + Value4.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(30199);
		_cgen_s += StringLookup.GetString(23326) + Value5.ToString(StringLookup.GetString(23549));
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Tagged record: a command enum followed by a FiveUInt32Message payload. The payload is encoded
/// only when the command is kSPIDebugCommand_queryErrorsResponse; for any other command only the
/// enum is encoded and Details is left out of the bytes.
/// </summary>
public class SpiDebugCommandMessage : IRecordSerializer {
	EnumCodec.SPIDebugCommand _Command;
	FiveUInt32Message _Details;

	public EnumCodec.SPIDebugCommand Command {get { return _Command; } set { _Command=value; }}
	public FiveUInt32Message Details {get { return _Details; } set { _Details=value; }}

	/// <summary>
	/// Details is allocated up front because deserialize fills the existing instance in place
	/// rather than creating one.
	/// </summary>
	public SpiDebugCommandMessage() {
		_Details = new FiveUInt32Message();
	}
	/// <summary>
	/// Details can be null only while Command is not queryErrorsResponse. For that command,
	/// serialize, serialLength and ToString all dereference it.
	/// </summary>
	public SpiDebugCommandMessage(EnumCodec.SPIDebugCommand _Command, FiveUInt32Message _Details) {
		this._Command = _Command;
		this._Details = _Details;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteSPIDebugCommand ( _cgen_dest, _cgen_offset, Command );
		// serialize, deserialize, serialLength and ToString each switch on the same case. A case
		// added to one but not the others makes the byte count and the layout disagree.
		switch (Command) {
		case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
			_cgen_offset = Details.serialize(_cgen_dest,_cgen_offset);
			break;
		}
		return _cgen_offset;
	}
	
	public static SpiDebugCommandMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static SpiDebugCommandMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		SpiDebugCommandMessage _cgen_a = new SpiDebugCommandMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		// Command is read first because it decides whether a payload follows. After
		// queryErrorsResponse, Details reads its five values from the following bytes.
		_cgen_offset = EnumCodec.ReadSPIDebugCommand ( _cgen_src, _cgen_offset, out _Command );
		switch (Command) {
		case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
			_cgen_offset = Details.deserialize(_cgen_src,_cgen_offset);
			break;
		}
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		// Example: for queryErrorsResponse the length is the command's encoded size plus 20 from
		// Details; for any other command it is the command's size alone.
		_cgen_ret += EnumCodec.GetSPIDebugCommandSize (Command);
		switch (Command) {
		case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
			_cgen_ret += Details.serialLength();
			break;
		}
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23612);
		_cgen_s += ((object)Command).ToString();
		_cgen_s += StringLookup.GetString(23589);
		switch (Command) {
		case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
			_cgen_s += StringLookup.GetString(30200);
			_cgen_s += Details.ToString();
			break;
		}
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Single-enum record for EnumCodec.TEnableOrDisableConfigFile, built like InterfaceMessage, with
/// its size taken from GetEnableOrDisableConfigFileSize.
/// </summary>
public class ConfigFileMessage : IRecordSerializer {
	EnumCodec.TEnableOrDisableConfigFile _ConfigFile;
	public EnumCodec.TEnableOrDisableConfigFile ConfigFile {get { return _ConfigFile; } set { _ConfigFile=value; }}

	public ConfigFileMessage() {}
	public ConfigFileMessage(EnumCodec.TEnableOrDisableConfigFile _ConfigFile) {
		this._ConfigFile = _ConfigFile;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteEnableOrDisableConfigFile ( _cgen_dest, _cgen_offset, ConfigFile );
		return _cgen_offset;
	}
	
	public static ConfigFileMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static ConfigFileMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		ConfigFileMessage _cgen_a = new ConfigFileMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadEnableOrDisableConfigFile ( _cgen_src, _cgen_offset, out _ConfigFile );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += EnumCodec.GetEnableOrDisableConfigFileSize (ConfigFile);
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(30162);
		_cgen_s += ((object)ConfigFile).ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Wraps one UIntCode2 and hands all encoding to its WriteMatrix, ReadMatrix and MatrixLength
/// methods, so this record's bytes and size are exactly those of UIntCode2.
/// </summary>
public class BlockMessage2 : IRecordSerializer {
	UIntCode2 _Block;
	public UIntCode2 Block {get { return _Block; } set { _Block=value; }}

	/// <summary>
	/// Creates the UIntCode2 so that FromBytesAt has an object for ReadMatrix to fill.
	/// </summary>
	public BlockMessage2() {
		_Block = new UIntCode2();
	}
	public BlockMessage2(UIntCode2 _Block) {
		this._Block = _Block;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		// Returns whatever offset WriteMatrix reports, so the advance equals UIntCode2's encoded
		// length.
		_cgen_offset = Block.WriteMatrix(_cgen_dest,_cgen_offset);
		return _cgen_offset;
	}
	
	public static BlockMessage2 FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static BlockMessage2 FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		BlockMessage2 _cgen_a = new BlockMessage2 ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		// ReadMatrix is called on the existing Block. An instance passed to the second constructor
		// is therefore the one deserialize updates.
		_cgen_offset = Block.ReadMatrix(_cgen_src,_cgen_offset);
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += Block.MatrixLength();
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(30144);
		_cgen_s += Block.ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Same delegation as BlockMessage2: NestedRecordFour's WriteMatrix, ReadMatrix and MatrixLength
/// define the bytes, offsets and size.
/// </summary>
public class RecordMessage : IRecordSerializer {
	NestedRecordFour _Record;
	public NestedRecordFour Record {get { return _Record; } set { _Record=value; }}

	/// <summary>
	/// The default instance gives deserialize a NestedRecordFour to read into.
	/// </summary>
	public RecordMessage() {
		_Record = new NestedRecordFour();
	}
	public RecordMessage(NestedRecordFour _Record) {
		this._Record = _Record;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = Record.WriteMatrix(_cgen_dest,_cgen_offset);
		return _cgen_offset;
	}
	
	public static RecordMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static RecordMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		RecordMessage _cgen_a = new RecordMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = Record.ReadMatrix(_cgen_src,_cgen_offset);
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += Record.MatrixLength();
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(30128);
		_cgen_s += Record.ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Fixed array of four raw bytes, copied to and from the buffer one at a time.
/// </summary>
public class FourByteMessage : IRecordSerializer {
	public const uint Length = 4;
	byte[] _Bytes;
	public byte[] Bytes {get { return _Bytes; } set { _Bytes=value; }}

	public FourByteMessage() {
		// This zero-filled array of Length bytes is the target that deserialize writes into.
		_Bytes = new byte[Length];
	}
	/// <summary>
	/// The array is stored as given. serialize and deserialize touch only indexes 0 to 3, so the
	/// array needs at least four elements or those loops throw, and any elements beyond four are
	/// neither written nor read.
	/// </summary>
	public FourByteMessage(byte[] _Bytes) {
		this._Bytes = _Bytes;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		// The loop bound is the literal 4, not Length, so changing Length alone does not change
		// the encoded size.
		for ( int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++ ) {
			_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, Bytes[_cgen_i0] );
		}
		return _cgen_offset;
	}
	
	public static FourByteMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static FourByteMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		FourByteMessage _cgen_a = new FourByteMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		for ( int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++ ) {
			// Reading via out into _Bytes elements overwrites the held array itself, so an array
			// supplied to the constructor is modified in place.
			_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out _Bytes[_cgen_i0] );
		}
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += 4;   // Bytes
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(22051);
		// _cgen_l1 is entry 23497 before the first byte and entry 23589 after it. Four bytes
		// therefore render as 23497, b0, 23589, b1, 23589, b2, 23589, b3, followed by 23479 and
		// the closing entry.
		String _cgen_l1 = StringLookup.GetString(23497);
		for ( int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++ ) {
			_cgen_s += _cgen_l1;
			// Each byte is prefixed with entry 23326 and formatted with entry 23495, the byte
			// counterpart of the uint format.
			_cgen_s += StringLookup.GetString(23326) + Bytes[_cgen_i0].ToString(StringLookup.GetString(23495));
			_cgen_l1 = StringLookup.GetString(23589);
		}
		_cgen_s += StringLookup.GetString(23479);
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// A VbSetpointTokenStatus enum followed by a four-byte token. The token bytes are always encoded
/// after the status, whatever the status value.
/// </summary>
public class SetpointTokenMessage : IRecordSerializer {
	public const uint TokenLength = 4;
	EnumCodec.VbSetpointTokenStatus _TokenStatus;
	byte[] _TokenBytes;

	public EnumCodec.VbSetpointTokenStatus TokenStatus {get { return _TokenStatus; } set { _TokenStatus=value; }}
	public byte[] TokenBytes {get { return _TokenBytes; } set { _TokenBytes=value; }}

	public SetpointTokenMessage() {
		_TokenBytes = new byte[TokenLength];
	}
	public SetpointTokenMessage(EnumCodec.VbSetpointTokenStatus _TokenStatus, byte[] _TokenBytes) {
		this._TokenStatus = _TokenStatus;
		this._TokenBytes = _TokenBytes;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	/// <summary>
	/// Order matters: deserialize reads the status before the bytes, and serialLength counts the
	/// status size plus 4.
	/// </summary>
	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteVbSetpointTokenStatus ( _cgen_dest, _cgen_offset, TokenStatus );
		for ( int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++ ) {
			_cgen_offset = BigEndianCodec.WriteByte( _cgen_dest, _cgen_offset, TokenBytes[_cgen_i0] );
		}
		return _cgen_offset;
	}
	
	public static SetpointTokenMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static SetpointTokenMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		SetpointTokenMessage _cgen_a = new SetpointTokenMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadVbSetpointTokenStatus ( _cgen_src, _cgen_offset, out _TokenStatus );
		for ( int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++ ) {
			// TokenBytes must already hold at least four elements; the default constructor ensures
			// this. The bytes land in that existing array.
			_cgen_offset = BigEndianCodec.ReadByte( _cgen_src, _cgen_offset, out _TokenBytes[_cgen_i0] );
		}
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		// Uses GetVbSetpointTokenStatusLength, the same call as SetpointTokenStatusMessage, so
		// both records count the same size for the status.
		_cgen_ret += EnumCodec.GetVbSetpointTokenStatusLength (TokenStatus);
		_cgen_ret += 4;   // TokenBytes
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21419);
		_cgen_s += ((object)TokenStatus).ToString();
		// Separator between the status and the byte list. The list reuses the bracketing and
		// per-byte format of FourByteMessage.
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(22051);
		String _cgen_l1 = StringLookup.GetString(23497);
		for ( int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++ ) {
			_cgen_s += _cgen_l1;
			_cgen_s += StringLookup.GetString(23326) + TokenBytes[_cgen_i0].ToString(StringLookup.GetString(23495));
			_cgen_l1 = StringLookup.GetString(23589);
		}
		_cgen_s += StringLookup.GetString(23479);
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Status-only form of SetpointTokenMessage: the same enum encoding, with no token bytes after it.
/// </summary>
public class SetpointTokenStatusMessage : IRecordSerializer {
	EnumCodec.VbSetpointTokenStatus _TokenStatus;
	public EnumCodec.VbSetpointTokenStatus TokenStatus {get { return _TokenStatus; } set { _TokenStatus=value; }}

	public SetpointTokenStatusMessage() {}
	public SetpointTokenStatusMessage(EnumCodec.VbSetpointTokenStatus _TokenStatus) {
		this._TokenStatus = _TokenStatus;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteVbSetpointTokenStatus ( _cgen_dest, _cgen_offset, TokenStatus );
		return _cgen_offset;
	}
	
	public static SetpointTokenStatusMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static SetpointTokenStatusMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		SetpointTokenStatusMessage _cgen_a = new SetpointTokenStatusMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadVbSetpointTokenStatus ( _cgen_src, _cgen_offset, out _TokenStatus );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += EnumCodec.GetVbSetpointTokenStatusLength (TokenStatus);
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(19569);
		_cgen_s += ((object)TokenStatus).ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}

/// <summary>
/// Single-enum record for EnumCodec.TI2cEELogAction. Its length is whatever GetI2cEeLogActionSize
/// reports for the current action.
/// </summary>
public class I2cLogActionMessage : IRecordSerializer {
	EnumCodec.TI2cEELogAction _LogAction;
	public EnumCodec.TI2cEELogAction LogAction {get { return _LogAction; } set { _LogAction=value; }}

	public I2cLogActionMessage() {}
	public I2cLogActionMessage(EnumCodec.TI2cEELogAction _LogAction) {
		this._LogAction = _LogAction;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest,0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest,int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteI2cEeLogAction ( _cgen_dest, _cgen_offset, LogAction );
		return _cgen_offset;
	}
	
	public static I2cLogActionMessage FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src,0);
	}
	public static I2cLogActionMessage FromBytesAt(byte[] _cgen_src,int _cgen_offset) {
		I2cLogActionMessage _cgen_a = new I2cLogActionMessage ( );
		_cgen_a.deserialize(_cgen_src,_cgen_offset);
		return _cgen_a;
	}
	public int deserialize(byte[] _cgen_src,int _cgen_offset) {
		// Like the other enum records, the read result is stored directly in the field, and the
		// offset after the enum is returned for chaining.
		_cgen_offset = EnumCodec.ReadI2cEeLogAction ( _cgen_src, _cgen_offset, out _LogAction );
		return _cgen_offset;
	}
	public int serialLength() {
		var _cgen_ret = 0;
		_cgen_ret += EnumCodec.GetI2cEeLogActionSize (LogAction);
		return _cgen_ret;
	}
	public override String ToString() {
		String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(30103);
		_cgen_s += ((object)LogAction).ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
