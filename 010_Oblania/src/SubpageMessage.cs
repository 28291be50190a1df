/// <summary>
/// Carries a single subpage byte and encodes it as exactly one byte, with FromBytesAt reading it
/// from any position in a buffer.
/// </summary>
public class SubpageMessage: SerializableBase {
    byte subpage;

    public byte Subpage {
      get { return subpage; }
      set { subpage = value; }
    }

    public SubpageMessage() {
    }


    public SubpageMessage(byte subpage) {
      this.subpage = subpage;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// Returns the offset just past the written byte so further fields can follow.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Subpage); // subpage
      return _cgen_offset;
    }

    public static SubpageMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static SubpageMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      SubpageMessage message = new SubpageMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out subpage); // subpage
      return _cgen_offset;
    }

    /// <summary>
    /// Always one byte, which ToBytes uses to allocate its buffer.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += 1;  // subpage
      return length;
    }

    /// <summary>
    /// A subpage of 7 prints as {subpage: 0x07} followed by a newline.
    /// </summary>
    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "subpage: ";
      _cgen_str += "0x" + Subpage.ToString("x2");
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
