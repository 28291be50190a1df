/*
 * Describes a target InterfaceRecord, an action and up to 16 LogicRule entries. They are encoded
 * in that order: the target, the action, a two-byte rule count, then each rule's own encoding.
 * serialize, deserialize and serialLength walk the rules with the same cap, so the byte layout
 * stays consistent when RuleCount exceeds 16. The default constructor pre-builds the target and
 * all 16 rules because deserialize fills existing objects rather than creating them, and
 * FromBytesAt depends on that.
 */
using System;
using System.Text;

#pragma warning disable 169

public class LogicBlock : IRecordSerializer {
	public const uint MaxRules = 16;

	private InterfaceRecord target;
	private EnumCodec.TLogicAction action;
	private ushort ruleCount;
	private LogicRule[] rules;

	public InterfaceRecord Target { get { return target; } set { target = value; } }
	public EnumCodec.TLogicAction Action { get { return action; } set { action = value; } }
	public ushort RuleCount { get { return ruleCount; } set { ruleCount = value; } }
	public LogicRule[] Rules { get { return rules; } set { rules = value; } }
	
	public LogicBlock() {
		target = new InterfaceRecord();
		// Sixteen matches MaxRules and the loop cap, so every index deserialize can reach already
		// holds a LogicRule.
		rules = new LogicRule[16];
		for(var i=0; i<Rules.Length; i++) {
			Rules[i] = new LogicRule();
		}
	}

	/// <summary>
	/// The array is kept as given and needs at least min(ruleCount, 16) non-null rules for
	/// serialize, deserialize and serialLength to succeed.
	/// </summary>
	public LogicBlock(InterfaceRecord target, EnumCodec.TLogicAction action, ushort ruleCount, LogicRule[] rules) {
		this.target = target;
		this.action = action;
		this.ruleCount = ruleCount;
		this.rules = rules;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Target.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = EnumCodec.WriteLogicAction(_cgen_dest, _cgen_offset, Action);
		// RuleCount is stored as it is: a count of 20 is written as 20 even though only 16 rules
		// follow, and reading it back gives 20 with 16 rules filled.
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, RuleCount);
		for (var i = 0; i < (ushort)(RuleCount) && i < (ushort)(16); i++) {
		_cgen_offset = Rules[i].SerializeAt(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static LogicBlock FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static LogicBlock FromBytesAt(byte[] data, int offset) {
		var result = new LogicBlock();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Target.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = EnumCodec.ReadLogicAction(_cgen_src, _cgen_offset, out action);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out ruleCount);
		// Each rule reads from where the previous one ended, so rules must be read in the same
		// order they were written.
		for (var i = 0; i < (ushort)(RuleCount) && i < (ushort)(16); i++) {
		_cgen_offset = Rules[i].DeserializeAt(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += Target.GetSize();
		_cgen_tot_len += EnumCodec.GetLogicActionSize(Action);
		_cgen_tot_len += 2;
		// Rule lengths are summed one by one because each LogicRule's size depends on its operand
		// and enum values. Example: a 6-byte target, a 1-byte action and three 5-byte rules give 6
		// + 1 + 2 + 15 = 24.
		for (var i = 0; i < (ushort)(RuleCount) && i < (ushort)(16); i++) {
		_cgen_tot_len += Rules[i].SerializedLength();
		}
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(32323);
		sb += Target.ToString();
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22058);
		sb += Action.ToString();
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22282);
		sb += StringLookup.GetString(23326) + RuleCount.ToString(StringLookup.GetString(23325));
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22051);
		var _cgen_end = StringLookup.GetString(23497);
		var i = 0;
		// Only the first rule is preceded by the opening string. Later rules get the string set at
		// the end of the loop, so that string sits only between entries.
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
