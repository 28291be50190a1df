using System;

/// <summary>
/// A group's place among the location's groups: its logical address, then the count and the
/// logical addresses of the groups whose outputs are a proper subset of its own (its subgroups),
/// then the count and the addresses of the groups holding all its outputs (its supergroups,
/// itself among them), at most MaxEntries each, all big-endian.
/// </summary>
public class GroupHierarchyRecord : IRecordSerializer {
	public const uint MaxEntries = 255;
	private ushort group;
	private ushort[] subgroups;
	private ushort[] supergroups;

	public ushort Group { get { return group; } set { group = value; } }
	public ushort[] Subgroups { get { return subgroups; } set { subgroups = value; } }
	public ushort[] Supergroups { get { return supergroups; } set { supergroups = value; } }

	public GroupHierarchyRecord() {
		subgroups = new ushort[0];
		supergroups = new ushort[0];
	}

	public GroupHierarchyRecord(ushort group, ushort[] subgroups, ushort[] supergroups) {
		this.group = group;
		this.subgroups = subgroups;
		this.supergroups = supergroups;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Group);
		_cgen_offset = WriteWords(_cgen_dest, _cgen_offset, Subgroups);
		_cgen_offset = WriteWords(_cgen_dest, _cgen_offset, Supergroups);
		return _cgen_offset;
	}

	private static int WriteWords(byte[] dest, int offset, ushort[] words) {
		int count = (int)Math.Min(words.Length, MaxEntries);
		offset = BigEndianCodec.WriteByte(dest, offset, (byte)count);
		for (int i = 0; i < count; i++) {
			offset = BigEndianCodec.WriteUInt16(dest, offset, words[i]);
		}
		return offset;
	}

	public static GroupHierarchyRecord FromBytes(byte[] bytes) {
		GroupHierarchyRecord result = new GroupHierarchyRecord();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out group);
		_cgen_offset = ReadWords(_cgen_src, _cgen_offset, out subgroups);
		_cgen_offset = ReadWords(_cgen_src, _cgen_offset, out supergroups);
		return _cgen_offset;
	}

	private static int ReadWords(byte[] src, int offset, out ushort[] words) {
		byte count;
		offset = BigEndianCodec.ReadByte(src, offset, out count);
		words = new ushort[count];
		for (int i = 0; i < count; i++) {
			offset = BigEndianCodec.ReadUInt16(src, offset, out words[i]);
		}
		return offset;
	}

	public int serialLength() {
		return 2 + 1 + (int)Math.Min(Subgroups.Length, MaxEntries) * 2 + 1 + (int)Math.Min(Supergroups.Length, MaxEntries) * 2;
	}

	public override string ToString() {
		return "{group: 0x" + Group.ToString("x4") + ", subgroups: " + Subgroups.Length + ", supergroups: " + Supergroups.Length + "}\n";
	}
}
