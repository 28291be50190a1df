/* using statements */

/* type definitions */

public class BitVector
{
  /// <summary>
  /// Fixed word count for the wire format: WriteTo and ReadFrom always move 32 words (32 × 32 =
  /// 1024 bits), whatever Length holds.
  /// </summary>
  public const uint WordCount = 32u;
  /// <summary>len</summary>
  private uint length;
  public uint Length
  {
    set
    {
      this.length = (uint)value;
    }
    get
    {
      return this.length;
    }
  }
  /// <summary>
  /// The setter and the full constructor keep the caller's array itself. WriteTo, ReadFrom and
  /// ToString index entries 0 to 31, so the array must hold at least 32 words.
  /// </summary>
  public uint[] Words
  {
    set
    {
      this.words = (uint[])value;
    }
    get
    {
      return this.words;
    }
  }
  /// <summary>bits</summary>
  private uint[] words = new uint[32];
  /// <summary>Constructor: Default</summary>
  public BitVector ( ) 
  { 
  }
  /// <summary>Constructor: Full</summary>
  public BitVector ( uint length , uint[] words ) : this()
  { 
    this.length = length; 
    this.words = words; 
  }
  /// <summary>Marshal Data Functions for class BitVector</summary>
  public byte[] ToBytes ( ) 
  {
    byte[] buffer = new byte[GetSize()];
    WriteTo(buffer, 0);
    return buffer;
  }
  /// <summary>Marshal Data Function</summary>
  public int WriteTo ( byte[] buf , int offset ) 
  {
    // Length is written first, then every word, so the output is always 4 + 32 × 4 = 132 bytes,
    // the same total GetSize reports.
    offset = PrimitiveCodec.WriteUInt32 ( buf , offset , Length );
    for(int i=0;i<WordCount;i++)
      offset = PrimitiveCodec.WriteUInt32 ( buf , offset , Words[i] );
    return offset;
  }
  /// <summary>Demarshal Data Functions</summary>
  public static BitVector FromBytes ( byte[] data ) 
  { 
    return FromBytesAt ( data , 0 ); 
  }
  /// <summary>Demarshal Data Functions</summary>
  public static BitVector FromBytesAt ( byte[] data , int offset ) 
  { 
    BitVector msg = new BitVector();
    msg.ReadFrom(data,offset);
    return msg; 
  }
  /// <summary>Demarshal Data Function</summary>
  public int ReadFrom ( byte[] buf , int offset ) 
  {
    // Reads into the existing words array in place, so a vector made by FromBytesAt has its
    // default 32-entry array filled.
    offset = PrimitiveCodec.ReadUInt32(buf, offset, out length);
    for(int i=0;i<WordCount;i++)
      offset = PrimitiveCodec.ReadUInt32 ( buf , offset , out words[i] );
    return offset;
  }
  /// <summary>Count Size Functions for class BitVector</summary>
  public int GetSize ( ) 
  {
    int size = 0;
    size += 4;
    // 128 = 32 words × 4 bytes each.
    size += 128;
    return size;
  }
  /// <summary>Friendly Print for class BitVector</summary>
  public override string ToString ( ) 
  { 
    string result = "{";
    result += "len: ";
    result += "0x" + Length.ToString("x8");
    result += ", ";
    result += "bits: ";
    string sep = "[";
    // All 32 words are printed, not only those covered by Length.
    for ( int i = 0 ;i < 32 ; i++) {
      result += sep;
      result += "0x" + Words[i].ToString("x8");
      sep = ", ";
    };
    result += "]";
    result += "}\n" ; return result; 
  }
};
