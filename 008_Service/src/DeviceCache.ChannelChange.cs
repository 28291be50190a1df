using System.Collections.Generic;
using Oblania.Generated;

/// <summary>
/// The channel change's unit for one device: the device is staged onto the pending network (setup
/// TemporaryUnjoinDeviceToArbitraryNetwork: the network's pan id, extended pan id, key, trust centre and channel,
/// as 010's Record3 holds them). The device keeps its logical address there; the record has no field for it or
/// for the brand value.
/// </summary>
public partial class DeviceCache
{
    public static List<ActionItem> BuildZigbeeInfoActions(ChannelAddress target, NetworkParameters network, ushort logicalAddress, ushort brand, bool verify)
    {
        var record = new HeaderRecord4(new Record3(network.PanId, new FixedBlock8(network.ExtendedPanId.Bytes),
            new FixedBlock16(network.NetworkKey.Bytes), network.TrustCenterEui64, network.Channel));
        return new List<ActionItem>
        {
            new ActionItem
            {
                Targets = new HashSet<ControlTarget> { target },
                Commands = new List<CommandItem> { new CommandItem(MessageFactory.CreateSetupRequest(EnumCodec.SetupCommand.kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork, record)) }
            }
        };
    }
}
