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
    /// The channel change's publish (CreateZigbeeNetworkDiff): the active network's devices, but the hubs, are staged
    /// onto the pending network (a new network: its own channel, PAN id, extended PAN id, network key and trust
    /// centre, 005's Network(location, true, channel)).
    /// </summary>
    public static DeviceSet ForChannelChange(Network activeNetwork, Network pendingNetwork)
    {
        return activeNetwork.CreateZigbeeNetworkDiff(pendingNetwork);
    }
}
