namespace com.oblania.IoC
{
    /// <summary>Base of the metrics an operation runs in and that statistics extend</summary>
    public interface IMetricBase
    {
    }

    /// <summary>Settings of a conversation's channel</summary>
    public interface IChannelSettings
    {
    }

    /// <summary>A participant's presence in a conversation</summary>
    public interface IPresence
    {
    }

    /// <summary>Tuning values applied to a device (IDeviceClient.ApplyTuningAsync)</summary>
    public class Tuning
    {
    }
}
