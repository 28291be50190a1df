using Oblania.Data.Entities;

/// <summary>
/// The UI's name for the service layer's address makers (008's DeviceExtensions); partial: the
/// screens add the makers they call.
/// </summary>
public static partial class AddressFactory
{
    /// <summary>The network's channel, PAN and keys, as a discovery on that network is addressed.</summary>
    public static NetworkParameters FromNetwork(Network network)
    {
        return network.ToNetworkParams();
    }

    /// <summary>The device's address on its network (its ZigBee parent's, with the lamp's channel).</summary>
    public static DeviceAddress FromDevice(Device device)
    {
        return device.ToDeviceParams();
    }
}
