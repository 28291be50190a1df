/// <summary>
/// Holds the payload length limit of 60, the same number as PacketSize.MaximumPacket.
/// </summary>
public class ProtocolLimits2
{
    public const int MaxPayloadLength = 60;
    public ProtocolLimits2()
    {
    }
}
