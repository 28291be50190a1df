// A bare payload that GenericHandlerWithResponse dispatches (HandleResponse(CommandBody)): any
// record of the device protocol.
global using CommandBody = IRecordSerializer;

using Oblania.Generated;

/// <summary>
/// A reply's generic message, as GenericHandlerWithResponse reads it: its message type and the
/// message its bytes decode to.
/// </summary>
public partial class MessageHeader
{
    public GenericMessage genericMessage
    {
        get { return new GenericMessage(Reply); }
    }
}

/// <summary>
/// A reply's message: a setup message (010's SetupMessage: setup command and its record) for the
/// Setup message type, else an action message (010's OpcodePacket: opcode and its record). A
/// message whose bytes do not decode carries no payload.
/// </summary>
public partial class GenericMessage
{
    public GenericMessage(CommandMessage reply)
    {
        messageType = reply.Type;
        if (messageType == ProtocolEnums.MessageType.Setup)
        {
            SetupMessage setup = Decode(() => SetupMessage.Deserialize(reply.Payload));
            setupMessage = new DecodedMessage<EnumCodec.SetupCommand>(setup?.Command ?? default(EnumCodec.SetupCommand), setup?.Payload);
        }
        else
        {
            OpcodePacket action = Decode(() => OpcodePacket.FromBytes(reply.Payload));
            actionMessage = new DecodedMessage<EnumCodec.OpcodeType>(action?.Opcode ?? default(EnumCodec.OpcodeType), action?.Payload);
        }
    }

    public ProtocolEnums.MessageType messageType;

    public DecodedMessage<EnumCodec.SetupCommand> setupMessage;

    public DecodedMessage<EnumCodec.OpcodeType> actionMessage;

    private static T Decode<T>(System.Func<T> read) where T : class
    {
        try
        {
            return read();
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}

/// <summary>
/// A decoded message: its command (setup command or opcode) and its record.
/// </summary>
public class DecodedMessage<TOpcode>
{
    public DecodedMessage(TOpcode opcode, object payload)
    {
        this.opcode = opcode;
        this.payload = payload;
    }

    public TOpcode opcode;

    public object payload;
}
