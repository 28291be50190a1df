using Oblania.Data.Entities;

/// <summary>The detail screen's publishes.</summary>
internal static partial class DeviceSetFactory
{
    /// <summary>The whole location's publish (Create), as the demo setup sends it.</summary>
    public static DeviceSet FromLocation(Location location)
    {
        return Create(location);
    }

    /// <summary>
    /// The channel change's publish, moving the network's devices from one network's channel to the other's. No
    /// builder in the build writes that message and no 010 record carries it, so it is refused by name.
    /// </summary>
    public static DeviceSet ForChannelChange(Network activeNetwork, Network pendingNetwork)
    {
        throw new System.NotSupportedException("The channel change from channel " + activeNetwork.Channel + " to " + pendingNetwork.Channel +
            " can't be published: no builder writes its message and no 010 record carries it.");
    }
}
