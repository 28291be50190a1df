/// <summary>
/// The kinds of message the UI code names as DmxDefinitions.MessageType (MessageThrottle's error and warning
/// intervals, the telnet export's scene commands); it hides EnumCodec's wire MessageType for those callers.
/// </summary>
public partial class DmxDefinitions
{
    public new enum MessageType
    {
        LightScene,
        Error,
        Warning
    }
}
