public class ProtocolDefaults2
{
    public const int DefaultTimeoutSeconds = 60;

    public ProtocolDefaults2(){}
}

