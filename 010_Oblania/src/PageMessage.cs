/// <summary>
/// Encodes a page number, a subpage number and a fixed 64-byte groups field as a 66-byte block, in
/// that order. Reading and writing both walk exactly GroupBytes entries. The parameterless
/// constructor allocates that buffer so deserialize can fill it in place.
/// </summary>
public class PageMessage: SerializableBase {
    public const uint GroupBytes = 64;
    byte page;
    byte subpage;
    byte[] groups;

    public byte Page {
      get { return page; }
      set { page = value; }
    }

    public byte Subpage {
      get { return subpage; }
      set { subpage = value; }
    }

    public byte[] Groups {
      get { return groups; }
      set { groups = value; }
    }

    public PageMessage() {
      groups = new byte[GroupBytes];
    }

    /// <summary>
    /// The groups array must hold at least 64 bytes because serialize and ToString index that many.
    /// It is kept by reference and not copied.
    /// </summary>
    public PageMessage(byte page, byte subpage, byte[] groups) {
      this.page = page;
      this.subpage = subpage;
      this.groups = groups;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Page); // page
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Subpage); // subpage
      for(int i=0; i < GroupBytes; i++)
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Groups[i]); // groups[i]
      return _cgen_offset;
    }

    public static PageMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static PageMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      PageMessage message = new PageMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    /// <summary>
    /// Overwrites the held groups buffer in place. Bytes are consumed in the same page, subpage,
    /// groups order that serialize uses.
    /// </summary>
    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out page); // page
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out subpage); // subpage
      for(int i=0; i < GroupBytes; i++)
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out groups[i]); // groups[i]
      return _cgen_offset;
    }

    /// <summary>
    /// 1 + 1 + 64 = 66 bytes. The literal 64 must stay equal to GroupBytes, or ToBytes allocates a
    /// buffer of the wrong size.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += 1;  // page
      length += 1;  // subpage
      length += 64;  // groups
      return length;
    }

    /// <summary>
    /// Each byte prints as two hex digits, for example 255 as 0xff, so the groups list always shows
    /// 64 items.
    /// </summary>
    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "page: ";
      _cgen_str += "0x" + Page.ToString("x2");
      _cgen_str += ", ";
      _cgen_str += "subpage: ";
      _cgen_str += "0x" + Subpage.ToString("x2");
      _cgen_str += ", ";
      _cgen_str += "groups: ";
      string _cgen_strSep_groups = "[";
      for(int i=0; i < GroupBytes; i++) {
        _cgen_str += _cgen_strSep_groups;
        _cgen_str += "0x" + Groups[i].ToString("x2"); // groups[i]
        _cgen_strSep_groups = ", ";
      }
      _cgen_str += "]";
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
