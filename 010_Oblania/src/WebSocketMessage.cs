/* using statements */

/* type definitions */

/// <summary>The class <c>WebSocketMessage</c></summary>
public class WebSocketMessage : IMarkerCodec
{
  /// <summary>WebSocketFrame</summary>
  private WebSocketFrame frame;
  public WebSocketFrame Frame
  {
    set
    {
      this.frame = (WebSocketFrame)value;
    }
    get
    {
      return this.frame;
    }
  }
  /// <summary>Constructor: Default</summary>
  public WebSocketMessage ( ) 
  { 
    // The default constructor creates an empty frame so Deserialize has an instance to fill; that
    // frame has no payload until ReadFrom sets one.
    this.frame = new WebSocketFrame();
  }
  /// <summary>Constructor: Full</summary>
  public WebSocketMessage ( WebSocketFrame frame ) 
  { 
    this.frame = frame; 
  }
  /// <summary>Marshal Data Functions for class WebSocketMessage</summary>
  public byte[] ToBytes ( ) 
  {
    byte[] buffer = new byte[SerialLength()];
    Serialize(buffer, 0);
    return buffer;
  }
  /// <summary>Marshal Data Function</summary>
  public int Serialize ( byte[] buf , int offset ) 
  {
    // This wrapper adds no bytes of its own; the serialized form is exactly the frame's bytes.
    offset = Frame.WriteTo(buf,offset);
    return offset;
  }
  /// <summary>Demarshal Data Functions</summary>
  public static WebSocketMessage FromBytes ( byte[] data ) 
  { 
    return FromBytesAt ( data , 0 ); 
  }
  /// <summary>Demarshal Data Functions</summary>
  public static WebSocketMessage FromBytesAt ( byte[] data , int offset ) 
  { 
    WebSocketMessage msg = new WebSocketMessage();
    msg.Deserialize(data,offset);
    return msg; 
  }
  /// <summary>Demarshal Data Function</summary>
  public int Deserialize ( byte[] buf , int offset ) 
  {
    offset = Frame.ReadFrom(buf,offset);
    return offset;
  }
  /// <summary>Count Size Functions for class WebSocketMessage</summary>
  public int SerialLength ( ) 
  {
    int size = 0;
    // Same size as the frame alone, since Serialize writes nothing besides it.
    size += Frame.GetSize();
    return size;
  }
  /// <summary>Friendly Print for class WebSocketMessage</summary>
  public override string ToString ( ) 
  { 
    string result = "{";
    result += "WebSocketMessage: ";
    result += Frame.ToString ( );
    result += "}\n" ; return result; 
  }
};
