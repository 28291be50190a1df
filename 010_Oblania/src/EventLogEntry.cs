/* using statements */
using System;

/* type definitions */

/// <summary>The class <c>EventLogEntry</c></summary>
public class EventLogEntry : IMarkerCodec, IValueSerializer
{
  /// <summary><c>EventLogEntry::MaxEventStringLength</c> constant field member</summary>
  public const uint MaxEventStringLength = 1024u;
  /// <summary>level</summary>
  private byte level;
  /// <summary>type</summary>
  private byte type;
  /// <summary>length</summary>
  private ushort length;
  /// <summary>event_string</summary>
  private byte[] eventString;
  public byte Level
  {
    set
    {
      this.level = (byte)value;
    }
    get
    {
      return this.level;
    }
  }
  public byte Type
  {
    set
    {
      this.type = (byte)value;
    }
    get
    {
      return this.type;
    }
  }
  public ushort Length
  {
    set
    {
      this.length = (ushort)value;
    }
    get
    {
      return this.length;
    }
  }
  public byte[] EventString
  {
    set
    {
      this.eventString = (byte[])value;
    }
    get
    {
      return this.eventString;
    }
  }
  /// <summary>Constructor: Default</summary>
  public EventLogEntry ( ) 
  { 
    // Allocates the full 1024-byte string so Deserialize can store up to that many bytes in place.
    eventString = new byte[((int)MaxEventStringLength)];
  }
  /// <summary>Constructor: Full</summary>
  public EventLogEntry ( byte level , byte type , ushort length , byte[] eventString ) 
  { 
    // Keeps the caller's array itself. Serialize and ToString read its first min(Length, 1024)
    // entries, so it must be at least that long.
    this.level = level; 
    this.type = type; 
    this.length = length; 
    this.eventString = eventString; 
  }
  /// <summary>Marshal Data Functions for class EventLogEntry</summary>
  public byte[] ToBytes ( ) 
  {
    // ToBytes sizes the buffer by SerialLength, so SerialLength must agree with what Serialize
    // writes.
    byte[] buffer = new byte[SerialLength()];
    Serialize(buffer, 0);
    return buffer;
  }
  /// <summary>Marshal Data Function</summary>
  public int Serialize ( byte[] buf , int offset ) 
  {
    // Layout is a level byte, a type byte, a 2-byte length, then the string bytes. A Length of 5
    // gives 1 + 1 + 2 + 5 = 9 bytes.
    offset = PrimitiveCodec.WriteByte ( buf , offset , Level );
    offset = PrimitiveCodec.WriteByte ( buf , offset , Type );
    offset = PrimitiveCodec.WriteUInt16 ( buf , offset , Length );
    // The copy stops at the smaller of Length and 1024. A Length of 2000 still writes 2000 in the
    // header but only 1024 string bytes.
    for(int i=0;i<Length && i<MaxEventStringLength;i++)
      offset = PrimitiveCodec.WriteByte ( buf , offset , EventString[i] );
    return offset;
  }
  /// <summary>Demarshal Data Functions</summary>
  public static EventLogEntry FromBytes ( byte[] data ) 
  { 
    return FromBytesAt ( data , 0 ); 
  }
  /// <summary>Demarshal Data Functions</summary>
  public static EventLogEntry FromBytesAt ( byte[] data , int offset ) 
  { 
    EventLogEntry msg = new EventLogEntry();
    msg.Deserialize(data,offset);
    return msg; 
  }
  /// <summary>Demarshal Data Function</summary>
  public int Deserialize ( byte[] buf , int offset ) 
  {
    // Fields are read back in the order Serialize writes them.
    offset = PrimitiveCodec.ReadByte(buf, offset, out level);
    offset = PrimitiveCodec.ReadByte(buf, offset, out type);
    offset = PrimitiveCodec.ReadUInt16(buf, offset, out length);
    // Deserialize applies the same cap, so it consumes exactly as many bytes as Serialize wrote
    // even when the header exceeds 1024. Entries past the count keep their earlier contents.
    for(int i=0;i<Length && i<MaxEventStringLength;i++)
      offset = PrimitiveCodec.ReadByte ( buf , offset , out eventString[i] );
    return offset;
  }
  /// <summary>Count Size Functions for class EventLogEntry</summary>
  public int SerialLength ( ) 
  {
    int size = 0;
    size += 1;
    size += 1;
    size += 2;
    // Same cap as the loops: a Length of 2000 gives 4 + 1024 = 1028, and a Length of 0 gives the
    // 4-byte header alone.
    size += (int)Math.Min((uint)Length, MaxEventStringLength);
    return size;
  }
  /// <summary>Friendly Print for class EventLogEntry</summary>
  public override string ToString ( ) 
  { 
    string result = "{";
    result += "level: ";
    result += "0x" + Level.ToString("x2");
    result += ", ";
    result += "type: ";
    result += "0x" + Type.ToString("x2");
    result += ", ";
    result += "length: ";
    result += "0x" + Length.ToString("x4");
    result += ", ";
    result += "event_string: ";
    string sep = "[";
    // Only the bytes that would be serialized are printed.
    for ( int i = 0 ;i < Length && i < MaxEventStringLength ; i++) {
      result += sep;
      result += "0x" + EventString[i].ToString("x2");
      sep = ", ";
    };
    result += "]";
    result += "}\n" ; return result; 
  }

    // IValueSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int WriteValue(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int ValueLength() { return SerialLength(); }
    public int ReadValue(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
};
