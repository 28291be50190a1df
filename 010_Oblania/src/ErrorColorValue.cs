/// <summary>
/// Carries one error-colour enum value and encodes it through EnumCodec, which gives the size for
/// the current value through SizeOfErrorColor rather than a fixed count. ToBytes therefore asks
/// serialLength for the current Color before allocating. If Color changes between serialLength and
/// serialize, the buffer size and the bytes written no longer match. deserialize writes the decoded
/// value straight into the field.
/// </summary>
public class ErrorColorValue : IRecordSerializer
{
   private EnumCodec.TErrorColor color_;
   public EnumCodec.TErrorColor Color { get { return this.color_; } set { this.color_ = value; } }
   public ErrorColorValue()
   {
   }
   public ErrorColorValue(EnumCodec.TErrorColor color)
   {
      this.color_ = color;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      _cgen_offset = EnumCodec.WriteErrorColor(_cgen_dest, _cgen_offset, Color);
      return _cgen_offset;
   }
   public static ErrorColorValue FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static ErrorColorValue FromBytes(byte[] src, int src_offset)
   {
      var item = new ErrorColorValue();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      // The returned offset is whatever EnumCodec.ReadErrorColor reports, so that codec decides
      // how many bytes are consumed.
      _cgen_offset = EnumCodec.ReadErrorColor(_cgen_src, _cgen_offset, out color_);
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += EnumCodec.SizeOfErrorColor(Color);
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(23448);
      result += Color;
      result += StringLookup.GetString(24020);
      return result;
   }
}
