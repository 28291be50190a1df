/// <summary>
/// What the link layer keeps with a command: the transaction id it travels under, its message type,
/// the address block that type carries and its encoded bytes.
/// </summary>
public partial class CommandMessage
{
    public ushort TransactionId { get; set; }

    public ProtocolEnums.MessageType Type { get; set; }

    /// <summary>
    /// The header of a group or broadcast message, as 010's DataPacket2 reads it by message type: a
    /// groupcast carries the pan and the group (DualWordPayload), a broadcast the pan (WordPayload).
    /// The other types carry none here (a unicast is routed by the link's destination).
    /// </summary>
    public byte[] Header { get; set; } = new byte[0];

    public byte[] Payload { get; set; } = new byte[0];
}
