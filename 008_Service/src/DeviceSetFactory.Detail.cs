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
    /// The channel change's publish, moving the active network's devices onto the pending network (a new network:
    /// its own channel, PAN id, extended PAN id, network key and trust centre, 005's Network(location, true, channel)).
    /// 010's channel setup records carry one byte, the channel alone (SetDefaultChannel: ControlByteMessage;
    /// LocalSetDefaultChannel, the station's own radio: ByteValue9; GetDefaultChannel's reply: ByteMessage2), and the
    /// code uses them for the station's default channel (008's CloudController.SetDefaultChannel), not for a move;
    /// the first commit's own builder (PublishingExtensions.CreateZigbeeNetworkDiff) sends the whole network's
    /// parameters through DeviceCache.BuildZigbeeInfoActions, which no file defines. So it is refused by name.
    /// </summary>
    public static DeviceSet ForChannelChange(Network activeNetwork, Network pendingNetwork)
    {
        throw new System.NotSupportedException("The channel change from channel " + activeNetwork.Channel + " to " + pendingNetwork.Channel +
            " can't be published: 010's SetDefaultChannel records carry the channel alone, not the pending network's PAN id, key and trust centre, and no builder writes the move.");
    }
}
