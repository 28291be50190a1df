/*
 * Encodes a count byte followed by that many 16-bit group numbers, capped at 32, so the encoded
 * length varies with the count.
 */
using System;

public class GroupListMessage: SerializableBase {
    /// <summary>
    /// Caps how many entries are written, read or printed. NumGroups itself is not clamped and can
    /// be as high as 255.
    /// </summary>
    public const uint MaxGroups = 32;
    byte numGroups;
    ushort[] groups;

    public byte NumGroups {
      get { return numGroups; }
      set { numGroups = value; }
    }

    public ushort[] Groups {
      get { return groups; }
      set { groups = value; }
    }

    public GroupListMessage() {
      groups = new ushort[MaxGroups];
    }

    /// <summary>
    /// The array must hold at least min(numGroups, 32) values, since serialize indexes that many.
    /// </summary>
    public GroupListMessage(byte numGroups, ushort[] groups) {
      this.numGroups = numGroups;
      this.groups = groups;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, NumGroups); // numGroups
      // The count byte is written unchanged even above 32, so a count of 40 is written as 40
      // followed by only 32 entries.
      for(int i=0; i < NumGroups && i < MaxGroups; i++)
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Groups[i]); // groups[i]
      return _cgen_offset;
    }

    public static GroupListMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static GroupListMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      GroupListMessage message = new GroupListMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out numGroups); // numGroups
      // Reading a count of 40 fills only groups 0 to 31, and the offset ends after 32 entries.
      // Entries beyond the count keep their previous values.
      for(int i=0; i < NumGroups && i < MaxGroups; i++)
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out groups[i]); // groups[i]
      return _cgen_offset;
    }

    public int serialLength() {
      int length = 0;
      length += 1;  // numGroups
      // For example, NumGroups 3 gives 1 + 3*2 = 7 bytes, while NumGroups 40 is capped to 32 and
      // gives 1 + 64 = 65.
      length += (int)Math.Min((uint)NumGroups, MaxGroups) * 2;
      return length;
    }

    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "numGroups: ";
      _cgen_str += "0x" + NumGroups.ToString("x2");
      _cgen_str += ", ";
      _cgen_str += "groups: ";
      string _cgen_strSep_groups = "[";
      for(int i=0; i < NumGroups && i < MaxGroups; i++) {
        _cgen_str += _cgen_strSep_groups;
        _cgen_str += "0x" + Groups[i].ToString("x4"); // groups[i]
        _cgen_strSep_groups = ", ";
      }
      _cgen_str += "]";
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
