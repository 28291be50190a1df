/* using statements */

/* type definitions */

/// <summary>The class <c>WebSocketFrame</c></summary>
public class WebSocketFrame
{
  /// <summary>opcode</summary>
  private EnumCodec.WebSocketOpcode opcode;
  /// <summary>WebSocketPayloads</summary>
  private IBufferCodec payload;
  public EnumCodec.WebSocketOpcode Opcode
  {
    set
    {
      this.opcode = (EnumCodec.WebSocketOpcode)value;
    }
    get
    {
      return this.opcode;
    }
  }
  public IBufferCodec Payload
  {
    set
    {
      this.payload = (IBufferCodec)value;
    }
    get
    {
      return this.payload;
    }
  }
  /// <summary>
  /// Each typed view returns the payload only when it is of that class, otherwise null. ReadFrom
  /// builds ObjectIdMessage for object-change, JsonRequest for button-change, WebSocketAuthRequest
  /// for register-observer-V2 and JsonReply for observer-V2 notification opcodes.
  /// </summary>
  public ObjectIdMessage ObjectChangePayload
  {
    get
    {
      return this.payload as ObjectIdMessage;
    }
  }
  public JsonRequest ButtonChangePayload
  {
    get
    {
      return this.payload as JsonRequest;
    }
  }
  public WebSocketAuthRequest RegisterObserverPayload
  {
    get
    {
      return this.payload as WebSocketAuthRequest;
    }
  }
  public JsonReply ObserverNotificationPayload
  {
    get
    {
      return this.payload as JsonReply;
    }
  }
  /// <summary>Constructor: Default</summary>
  public WebSocketFrame ( ) 
  { 
  }
  /// <summary>Constructor: Full</summary>
  public WebSocketFrame ( EnumCodec.WebSocketOpcode opcode , IBufferCodec payload ) 
  { 
    this.opcode = opcode; 
    this.payload = payload; 
  }
  /// <summary>Marshal Data Functions for class WebSocketFrame</summary>
  public byte[] ToBytes ( ) 
  {
    // GetSize must equal what WriteTo writes, since the buffer is allocated to exactly that size.
    byte[] buffer = new byte[GetSize()];
    WriteTo(buffer, 0);
    return buffer;
  }
  /// <summary>Marshal Data Function</summary>
  public int WriteTo ( byte[] buf , int offset ) 
  {
    // Opcode precedes the payload so ReadFrom can pick the payload class before reading it. Opcode
    // and Payload's class must agree for a round trip.
    offset = EnumCodec.WriteWebSocketOpcode ( buf , offset , Opcode );
    // Payload must be set; it writes its own bytes and returns the offset after them.
    offset = Payload.Serialize(buf,offset);
    return offset;
  }
  /// <summary>Demarshal Data Functions</summary>
  public static WebSocketFrame FromBytes ( byte[] data ) 
  { 
    return FromBytesAt ( data , 0 ); 
  }
  /// <summary>Demarshal Data Functions</summary>
  public static WebSocketFrame FromBytesAt ( byte[] data , int offset ) 
  { 
    WebSocketFrame msg = new WebSocketFrame();
    msg.ReadFrom(data,offset);
    return msg; 
  }
  /// <summary>Demarshal Data Function</summary>
  public int ReadFrom ( byte[] buf , int offset ) 
  {
    // Inside a WebSocketMessage this is the whole decode step, so the offset returned here is what
    // WebSocketMessage.Deserialize passes back up.
    offset = EnumCodec.ReadWebSocketOpcode(buf, offset, out opcode);
    // An opcode not listed leaves payload unchanged and consumes only the opcode bytes.
    switch (Opcode)
    {
      case (EnumCodec.WebSocketOpcode.kWebSocketOpcode_ObjectChangeNotification):
        // Each case replaces payload with a new object before filling it, discarding any earlier
        // payload.
        payload = new ObjectIdMessage();
        offset = Payload.Deserialize(buf,offset);
        break;
      case (EnumCodec.WebSocketOpcode.kWebSocketOpcode_ButtonChangeNotification):
        payload = new JsonRequest();
        offset = Payload.Deserialize(buf,offset);
        break;
      case (EnumCodec.WebSocketOpcode.kWebSocketOpcode_RegisterObserverV2):
        payload = new WebSocketAuthRequest();
        offset = Payload.Deserialize(buf,offset);
        break;
      case (EnumCodec.WebSocketOpcode.kWebSocketOpcode_ObserverV2Notification):
        payload = new JsonReply();
        offset = Payload.Deserialize(buf,offset);
        break;
    };
    return offset;
  }
  /// <summary>Count Size Functions for class WebSocketFrame</summary>
  public int GetSize ( ) 
  {
    int size = 0;
    size += EnumCodec.WebSocketOpcodeSize ( Opcode );
    // The total is the opcode field size plus the payload's SerialLength, so Payload must be
    // non-null here as well.
    size += Payload.SerialLength();
    return size;
  }
  /// <summary>Friendly Print for class WebSocketFrame</summary>
  public override string ToString ( ) 
  { 
    string result = "{";
    result += "opcode: ";
    result += Opcode.ToString ( );
    result += ", ";
    result += "WebSocketPayloads: ";
    result += Payload.ToString ( );
    result += "}\n" ; return result; 
  }
};
