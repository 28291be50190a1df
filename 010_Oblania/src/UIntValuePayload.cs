/* using statements */

/* type definitions */

public class UIntValuePayload : ICursorCodec
{
  /// <summary>value</summary>
  private uint value;
  public uint Value
  {
    set
    {
      this.value = (uint)value;
    }
    get
    {
      return this.value;
    }
  }
  /// <summary>Constructor: Default</summary>
  public UIntValuePayload ( ) 
  { 
  }
  /// <summary>Constructor: Full</summary>
  public UIntValuePayload ( uint value ) 
  { 
    this.value = value; 
  }
  /// <summary>Marshal Data Functions for class UIntValuePayload</summary>
  public byte[] ToBytes ( ) 
  {
    byte[] buffer = new byte[SerialLength()];
    Serialize(buffer, 0);
    return buffer;
  }
  /// <summary>Marshal Data Function</summary>
  public int Serialize ( byte[] buf , int offset ) 
  {
    // Always a four-byte value, so SerialLength is a constant 4.
    offset = PrimitiveCodec.WriteUInt32 ( buf , offset , Value );
    return offset;
  }
  /// <summary>Demarshal Data Functions</summary>
  public static UIntValuePayload FromBytes ( byte[] data ) 
  { 
    return FromBytesAt ( data , 0 ); 
  }
  /// <summary>Demarshal Data Functions</summary>
  public static UIntValuePayload FromBytesAt ( byte[] data , int offset ) 
  { 
    UIntValuePayload msg = new UIntValuePayload();
    msg.Deserialize(data,offset);
    return msg; 
  }
  /// <summary>Demarshal Data Function</summary>
  public int Deserialize ( byte[] buf , int offset ) 
  {
    offset = PrimitiveCodec.ReadUInt32(buf, offset, out value);
    return offset;
  }
  /// <summary>Count Size Functions for class UIntValuePayload</summary>
  public int SerialLength ( ) 
  {
    int size = 0;
    size += 4;
    return size;
  }
  /// <summary>Friendly Print for class UIntValuePayload</summary>
  public override string ToString ( ) 
  { 
    string result = "{";
    result += "value: ";
    result += "0x" + Value.ToString("x8");
    result += "}\n" ; return result; 
  }
};
