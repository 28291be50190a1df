/// <summary>
/// What the link layer keeps with a command: the transaction id it travels under, its message type
/// and its encoded bytes.
/// </summary>
public partial class CommandMessage
{
    public ushort TransactionId { get; set; }

    public ProtocolEnums.MessageType Type { get; set; }

    public byte[] Payload { get; set; } = new byte[0];
}
