using Oblania.Data.Entities;

/// <summary>
/// The screens' address makers, over the service layer's (008's DeviceExtensions); partial: the
/// screens' files add the makers they use.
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
