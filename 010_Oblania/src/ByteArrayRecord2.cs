/*
 * Holds a one-byte count and up to 32 single-byte items, and converts them to and from a flat
 * layout: the count byte first, then the items in order. ToBytes sizes a buffer with serialLength
 * and fills it through serialize. FromBytesAt builds a default instance with a 32-slot array and
 * lets deserialize fill it in place. serialize, deserialize and serialLength all cap the item loop
 * at 32, so they agree on length even when Count is larger.
 */
using System;
using System.Linq;
using System.Text;

#pragma warning disable 169

public class ByteArrayRecord2 : IRecordSerializer {
	public const uint MaxItems = 32;

	private byte count;
	private byte[] items;

	public byte Count { get { return count; } set { count = value; } }
	public byte[] Items { get { return items; } set { items = value; } }
	
	public ByteArrayRecord2() {
		// The full 32 slots let deserialize store up to the cap without resizing.
		items = new byte[32];
	}

	/// <summary>
	/// Items is kept as given and must hold at least min(Count, 32) entries, or serialize throws on
	/// the missing index.
	/// </summary>
	public ByteArrayRecord2(byte count, byte[] items) {
		this.count = count;
		this.items = items;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// Count is written unclamped, so a Count of 40 is stored as 40 while only 32 items follow.
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
		for (var i = 0; i < (byte)(Count) && i < (byte)(32); i++) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Items[i]);
		}
		return _cgen_offset;
	}

	public static ByteArrayRecord2 FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static ByteArrayRecord2 FromBytesAt(byte[] data, int offset) {
		var result = new ByteArrayRecord2();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		for (var i = 0; i < (byte)(Count) && i < (byte)(32); i++) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out items[i]);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += 1 ;
		// Example: Count 5 gives 1 + 5 = 6 bytes, and Count 40 gives 1 + 32 = 33.
		_cgen_tot_len += (int)(Math.Min((uint)(Count), 32)) * 1 ;
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(32366);
		sb += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(32336);
		var _cgen_end = StringLookup.GetString(23497);
		var i = 0;
		// Only the first item is preceded by the opening lookup string. Each later item gets the
		// string assigned at the end of the loop, so that string falls only between items.
		for (; i < (byte)(Count) && i < MaxItems; i++) {
		sb += _cgen_end;
		sb += StringLookup.GetString(23326) + Items[i].ToString(StringLookup.GetString(23495));
		_cgen_end = StringLookup.GetString(23589);
		}
		sb += StringLookup.GetString(23479);
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
