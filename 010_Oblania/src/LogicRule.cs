/*
 * Encodes one rule as an InterfaceDescriptor operand in column form, followed by its logic type
 * and action through EnumCodec. It has its own ToBytes and FromBytes, but LogicBlock embeds it by
 * calling SerializeAt, DeserializeAt and SerializedLength directly at a running offset. All three
 * visit the parts in the same order. The default constructor creates the operand so DeserializeAt
 * can fill it in place.
 */
using System;
using System.Text;

#pragma warning disable 169

public class LogicRule {
	private InterfaceDescriptor operand;
	private EnumCodec.TLogicType operandKind;
	private EnumCodec.TLogicAction action;

	public InterfaceDescriptor Operand { get { return operand; } set { operand = value; } }
	public EnumCodec.TLogicType OperandKind { get { return operandKind; } set { operandKind = value; } }
	public EnumCodec.TLogicAction Action { get { return action; } set { action = value; } }
	
	public LogicRule() {
		// ReadColumn fills this descriptor instead of replacing it, so it must exist before
		// DeserializeAt runs.
		operand = new InterfaceDescriptor();
	}

	/// <summary>
	/// Passing a null operand makes SerializeAt, DeserializeAt and SerializedLength throw.
	/// </summary>
	public LogicRule(InterfaceDescriptor operand, EnumCodec.TLogicType operandKind, EnumCodec.TLogicAction action) {
		this.operand = operand;
		this.operandKind = operandKind;
		this.action = action;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[SerializedLength()];
		SerializeAt(_cgen_dest, 0);
		return _cgen_dest;
	}

	/// <summary>
	/// Returns the offset after the action, which LogicBlock passes on as the start of the next
	/// rule.
	/// </summary>
	public int SerializeAt(byte[] dest, int offset) {
		offset = Operand.WriteColumn(dest, offset);
		offset = EnumCodec.WriteLogicType(dest, offset, OperandKind);
		offset = EnumCodec.WriteLogicAction(dest, offset, Action);
		return offset;
	}

	public static LogicRule FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static LogicRule FromBytesAt(byte[] data, int offset) {
		var result = new LogicRule();
		result.DeserializeAt(data, offset);
		return result;
	}

	/// <summary>
	/// This must mirror SerializeAt's order exactly. Any change here needs the same change there
	/// and in SerializedLength.
	/// </summary>
	public int DeserializeAt(byte[] src, int offset) {
		offset = Operand.ReadColumn(src, offset);
		offset = EnumCodec.ReadLogicType(src, offset, out operandKind);
		offset = EnumCodec.ReadLogicAction(src, offset, out action);
		return offset;
	}

	/// <summary>
	/// Example: a 3-byte operand column with 1-byte type and action encodings gives a length of 3 +
	/// 1 + 1 = 5.
	/// </summary>
	public int SerializedLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += Operand.ColumnLength();
		_cgen_tot_len += EnumCodec.GetLogicTypeSize(OperandKind);
		_cgen_tot_len += EnumCodec.GetLogicActionSize(Action);
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(23481);
		sb += Operand.ToString();
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(22132);
		sb += OperandKind.ToString();
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(20176);
		sb += Action.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
