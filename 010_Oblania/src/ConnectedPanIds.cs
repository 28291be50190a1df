using System;

/// <summary>
/// The PAN ids of the other networks a hub reaches: a count byte, then that many 16-byte ids (a
/// Guid's bytes in Guid.ToByteArray order), at most MaxEntries.
/// </summary>
public class ConnectedPanIds : IRecordSerializer {
	public const uint MaxEntries = 12;
	private byte count;
	private Guid[] panIds;

	public byte Count { get { return count; } set { count = value; } }
	public Guid[] PanIds { get { return panIds; } set { panIds = value; } }

	public ConnectedPanIds() {
		panIds = new Guid[MaxEntries];
	}

	public ConnectedPanIds(byte count, Guid[] panIds) {
		this.count = count;
		this.panIds = panIds;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
		for (int i = 0; i < Count && i < MaxEntries; i++) {
			Buffer.BlockCopy(PanIds[i].ToByteArray(), 0, _cgen_dest, _cgen_offset, 16);
			_cgen_offset += 16;
		}
		return _cgen_offset;
	}

	public static ConnectedPanIds FromBytes(byte[] bytes) {
		ConnectedPanIds result = new ConnectedPanIds();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		for (int i = 0; i < Count && i < MaxEntries; i++) {
			byte[] id = new byte[16];
			Buffer.BlockCopy(_cgen_src, _cgen_offset, id, 0, 16);
			panIds[i] = new Guid(id);
			_cgen_offset += 16;
		}
		return _cgen_offset;
	}

	public int serialLength() {
		return 1 + (int)Math.Min(Count, MaxEntries) * 16;
	}

	public override string ToString() {
		string text = "{count: " + Count + ", pan_ids: [";
		for (int i = 0; i < Count && i < MaxEntries; i++) {
			text += PanIds[i] + " ";
		}
		return text + "]}\n";
	}
}
