/// <summary>
/// The request a handler sent, as the service layer's reply checks (ResponseVerificationExtensions) name it: a
/// device command is written (its 010 opcode), a setup message reads or sets the radio's setup (its setup command).
/// </summary>
public partial class CommandMessage
{
    public class SentRequest
    {
        public object CommandToSend { get; set; }

        public object Command { get { return CommandToSend; } }
    }

    /// <summary>The request's command, whichever kind it is.</summary>
    public SentRequest Frame
    {
        get { return WritePacket ?? ReadPacket; }
    }

    public SentRequest WritePacket
    {
        get
        {
            if (Type == ProtocolEnums.MessageType.Setup || Payload == null || Payload.Length == 0)
                return null;
            return new SentRequest { CommandToSend = OpcodePacket.FromBytes(Payload).Opcode };
        }
    }

    public SentRequest ReadPacket
    {
        get
        {
            if (Type != ProtocolEnums.MessageType.Setup || Payload == null || Payload.Length == 0)
                return null;
            return new SentRequest { CommandToSend = SetupMessage.Deserialize(Payload).Command };
        }
    }
}
