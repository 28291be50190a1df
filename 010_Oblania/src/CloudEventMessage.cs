/* using statements */
using System;

/* type definitions */

/// <summary>The class <c>CloudEventMessage</c></summary>
public class CloudEventMessage
{
  /// <summary>opcode</summary>
  private MessageCodec.TCloudEventMessageType type;
  /// <summary>CloudEventMessagePayloads</summary>
  private IMarkerCodec payload;
  public MessageCodec.TCloudEventMessageType Type
  {
    set
    {
      this.type = (MessageCodec.TCloudEventMessageType)value;
    }
    get
    {
      return this.type;
    }
  }
  public IMarkerCodec Payload
  {
    set
    {
      this.payload = (IMarkerCodec)value;
    }
    get
    {
      return this.payload;
    }
  }
  /// <summary>
  /// Typed view of Payload: the as cast gives null when the payload is of another class, so at most
  /// one of the two views is non-null.
  /// </summary>
  public EventLogEntry EventLogPayload
  {
    get
    {
      return this.payload as EventLogEntry;
    }
  }
  public WebSocketMessage WebSocketPayload
  {
    get
    {
      return this.payload as WebSocketMessage;
    }
  }
  /// <summary>Constructor: Default</summary>
  public CloudEventMessage ( ) 
  { 
  }
  /// <summary>Constructor: Full</summary>
  public CloudEventMessage ( MessageCodec.TCloudEventMessageType type , IMarkerCodec payload ) 
  { 
    this.type = type; 
    this.payload = payload; 
  }
  /// <summary>Marshal Data Functions for class CloudEventMessage</summary>
  public byte[] ToBytes ( ) 
  {
    byte[] buffer = new byte[GetSize()];
    WriteTo(buffer, 0);
    return buffer;
  }
  /// <summary>Marshal Data Function</summary>
  public int WriteTo ( byte[] buf , int offset ) 
  {
    // The type goes out before the payload because ReadFrom reads it first to choose which payload
    // class to build. Type must therefore match Payload's class, or ReadFrom decodes the bytes
    // with a different class.
    offset = MessageCodec.EncodeCloudEventMessageType ( buf , offset , Type );
    offset = Payload.Serialize(buf,offset);
    return offset;
  }
  /// <summary>Demarshal Data Functions</summary>
  public static CloudEventMessage FromBytes ( byte[] data ) 
  { 
    return FromBytesAt ( data , 0 ); 
  }
  /// <summary>Demarshal Data Functions</summary>
  public static CloudEventMessage FromBytesAt ( byte[] data , int offset ) 
  { 
    // The end offset from ReadFrom is dropped here, so callers that need to know where the message
    // ended should call ReadFrom directly.
    CloudEventMessage msg = new CloudEventMessage();
    msg.ReadFrom(data,offset);
    return msg; 
  }
  /// <summary>Demarshal Data Function</summary>
  public int ReadFrom ( byte[] buf , int offset ) 
  {
    offset = MessageCodec.DecodeCloudEventMessageType(buf, offset, out type);
    // For a type not listed here, payload is left as it was (null on an object from FromBytesAt),
    // and only the type bytes are consumed.
    switch (Type)
    {
      case (MessageCodec.TCloudEventMessageType.kCloudEventMessage_EventLogEntry):
        // A fresh instance is made first because Deserialize fills an existing object in place.
        payload = new EventLogEntry();
        offset = Payload.Deserialize(buf,offset);
        break;
      case (MessageCodec.TCloudEventMessageType.kCloudEventMessage_WebSocketNotification):
        payload = new WebSocketMessage();
        offset = Payload.Deserialize(buf,offset);
        break;
    };
    return offset;
  }
  /// <summary>Count Size Functions for class CloudEventMessage</summary>
  public int GetSize ( ) 
  {
    int size = 0;
    // The size is the type field plus the payload's own length. ToBytes uses it to allocate a
    // buffer that WriteTo fills exactly.
    size += MessageCodec.CloudEventMessageTypeSize ( Type );
    size += Payload.SerialLength();
    return size;
  }
  /// <summary>Friendly Print for class CloudEventMessage</summary>
  public override string ToString ( ) 
  { 
    string result = "{";
    result += "opcode: ";
    result += Type.ToString ( );
    result += ", ";
    result += "CloudEventMessagePayloads: ";
    result += Payload.ToString ( );
    result += "}\n" ; return result; 
  }
};
