/*
 * Holds a block id, flags, a logic type and up to 16 InterfaceDescriptor rules. They are encoded
 * as two big-endian 16-bit fields, then the type through EnumCodec, then a 16-bit rule count and
 * each descriptor's column encoding. The three layout methods walk the rules with the same cap of
 * 16. The default constructor fills all 16 slots so deserialize can read into existing
 * descriptors. ToBytes sizes its buffer from serialLength, which adds up per-descriptor column
 * lengths, then serializes from offset zero.
 */
using System;
using System.Text;

#pragma warning disable 169

public class LogicHeaderRecord : IRecordSerializer {
	public const uint MaxRules = 16;

	private ushort blockId;
	private ushort flags;
	private EnumCodec.TLogicType kind;
	private ushort ruleCount;
	private InterfaceDescriptor[] rules;

	public ushort BlockId { get { return blockId; } set { blockId = value; } }
	public ushort Flags { get { return flags; } set { flags = value; } }
	public EnumCodec.TLogicType Kind { get { return kind; } set { kind = value; } }
	public ushort RuleCount { get { return ruleCount; } set { ruleCount = value; } }
	public InterfaceDescriptor[] Rules { get { return rules; } set { rules = value; } }
	
	public LogicHeaderRecord() {
		// Sixteen matches MaxRules and the cap in every loop below, so ReadColumn never meets an
		// empty slot.
		rules = new InterfaceDescriptor[16];
		for(var i=0; i<Rules.Length; i++) {
			Rules[i] = new InterfaceDescriptor();
		}
	}

	/// <summary>
	/// The array is used as given and must hold at least min(ruleCount, 16) non-null descriptors.
	/// </summary>
	public LogicHeaderRecord(ushort blockId, ushort flags, EnumCodec.TLogicType kind, ushort ruleCount, InterfaceDescriptor[] rules) {
		this.blockId = blockId;
		this.flags = flags;
		this.kind = kind;
		this.ruleCount = ruleCount;
		this.rules = rules;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, BlockId);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Flags);
		_cgen_offset = EnumCodec.WriteLogicType(_cgen_dest, _cgen_offset, Kind);
		// The count is written unclamped. RuleCount 18 writes 18, but only 16 descriptors follow,
		// and reading back gives RuleCount 18 with 16 descriptors filled.
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, RuleCount);
		for (var i = 0; i < (ushort)(RuleCount) && i < (ushort)(16); i++) {
		_cgen_offset = Rules[i].WriteColumn(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static LogicHeaderRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static LogicHeaderRecord FromBytesAt(byte[] data, int offset) {
		var result = new LogicHeaderRecord();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out blockId);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out flags);
		_cgen_offset = EnumCodec.ReadLogicType(_cgen_src, _cgen_offset, out kind);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out ruleCount);
		// The read order mirrors serialize field for field. Swapping any two steps would shift
		// every later offset.
		for (var i = 0; i < (ushort)(RuleCount) && i < (ushort)(16); i++) {
		_cgen_offset = Rules[i].ReadColumn(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		// The fixed parts are 2 bytes for BlockId and 2 for Flags, then the Kind width and 2 more
		// for RuleCount. Example: a 1-byte Kind and two 4-byte descriptor columns give 2 + 2 + 1 +
		// 2 + 8 = 15.
		_cgen_tot_len += 2;
		_cgen_tot_len += 2;
		_cgen_tot_len += EnumCodec.GetLogicTypeSize(Kind);
		_cgen_tot_len += 2;
		for (var i = 0; i < (ushort)(RuleCount) && i < (ushort)(16); i++) {
		// ColumnLength is asked of each descriptor, so descriptors of different widths are counted
		// correctly.
		_cgen_tot_len += Rules[i].ColumnLength();
		}
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(32306);
		sb += StringLookup.GetString(23326) + BlockId.ToString(StringLookup.GetString(23325));
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(20935);
		sb += StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23325));
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22132);
		sb += Kind.ToString();
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22282);
		sb += StringLookup.GetString(23326) + RuleCount.ToString(StringLookup.GetString(23325));
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22051);
		var _cgen_end = StringLookup.GetString(23497);
		var i = 0;
		// Only the first descriptor is preceded by the opening string. Later ones get the string
		// set at the end of the loop, which falls between entries.
		for (; i < (ushort)(RuleCount) && i < MaxRules; i++) {
		sb += _cgen_end;
		sb += Rules[i].ToString();
		_cgen_end = StringLookup.GetString(23589);
		}
		sb += StringLookup.GetString(23479);
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
