/// <summary>
/// Wraps one FadeCommand so it can be handled as a record. Every codec method forwards to the
/// payload's own SerializeTo, ReadFrom and GetSerializedSize, and the container adds no bytes of
/// its own. The default constructor creates the payload so FromBytes can fill it in place, while
/// the other constructor stores the given payload as is.
/// </summary>
public class PayloadContainer : IRecordSerializer
{
   private FadeCommand payload_;
   public FadeCommand Payload { get { return this.payload_; } set { this.payload_ = value; } }
   public PayloadContainer()
   {
      payload_ = new FadeCommand();
   }
   public PayloadContainer(FadeCommand payload)
   {
      this.payload_ = payload;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      _cgen_offset = Payload.SerializeTo(_cgen_dest, _cgen_offset);
      return _cgen_offset;
   }
   public static PayloadContainer FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static PayloadContainer FromBytes(byte[] src, int src_offset)
   {
      var item = new PayloadContainer();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      // The payload decodes into the existing object and reports its end offset, which is returned
      // unchanged.
      _cgen_offset = Payload.ReadFrom(_cgen_src, _cgen_offset);
      return _cgen_offset;
   }
   public int serialLength()
   {
      var serialLength = 0;
      serialLength += Payload.GetSerializedSize();
      return serialLength;
   }
   public override string ToString()
   {
      string result = StringLookup.GetString(23614);
      result += StringLookup.GetString(22058);
      result += Payload.ToString();
      result += StringLookup.GetString(24020);
      return result;
   }
}
