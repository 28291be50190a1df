using Oblania.Controller.Response;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// A device's networks as 008's NetworkProvisioner reads and moves them: the network it falls back to (setup
/// GetDefaultNetwork, answered by GetDefaultNetworkResponse), and new network parameters written, then committed
/// (setup SetNetworkParameters and CommitNetworkParameters: the network as 010's Record3 holds it, as for
/// AddToKeyTable).
/// </summary>
public partial class DeviceController
{
    public DefaultNetworkResponse GetDefaultNetwork()
    {
        DefaultNetworkResponse response = new DefaultNetworkResponse { AwaitsReply = true };
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetDefaultNetwork), Route(Target), response);
        return response;
    }

    public GenericHandler SetNetworkParameters(NetworkParameters network)
    {
        return SendNetwork(SetupCommand.kSetupCommandType_SetNetworkParameters, network);
    }

    public GenericHandler CommitNetworkParameters(NetworkParameters network)
    {
        return SendNetwork(SetupCommand.kSetupCommandType_CommitNetworkParameters, network);
    }

    private SatelliteResponse SendNetwork(SetupCommand command, NetworkParameters network)
    {
        Record3 record = new Record3(network.PanId, new FixedBlock8(network.ExtendedPanId.Bytes), new FixedBlock16(network.NetworkKey.Bytes),
            network.TrustCenterEui64, network.Channel);
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(command, new HeaderRecord4(record)), Route(Target), response);
        return response;
    }
}
