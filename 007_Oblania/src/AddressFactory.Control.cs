using Oblania.Data.Entities;

/// <summary>
/// The lighting screen's address and lamp-state makers, each calling 008's DeviceExtensions maker that
/// takes the same argument: a chromaticity (x, y), a power state, an intensity, a white level (as a double or as the
/// content's int), a group's address, the address of every device, a keypad's address and its control target.
/// </summary>
public static partial class AddressFactory
{
    public static Coordinates sngqfuocej(double x, double y) => DeviceExtensions.CreateChromaticity(x, y);

    public static PowerStateRecord sngqfuocek(bool on) => DeviceExtensions.CreatePowerState(on);

    public static Brightness sngqfuocem(double intensity) => DeviceExtensions.ToIntensity(intensity);

    public static ShortValue sngqfuocen(double whiteSpectrum) => DeviceExtensions.ToWhiteSpectrum(whiteSpectrum);

    public static ShortValue sngqfuoceo(int whiteSpectrum) => DeviceExtensions.ToWhiteSpectrumFromInt(whiteSpectrum);

    public static GroupAddress sngqfuocfl(Group group) => DeviceExtensions.CreateGroupAddress(group);

    public static BroadcastAddress sngqfuocfk() => DeviceExtensions.CreateBroadcastAddress();

    /// <summary>A keypad's device address and its control target.</summary>
    public static DeviceAddress sngqfuocev(Keypad keypad) => DeviceExtensions.ToDeviceParams(keypad);

    public static ChannelAddress sngqfuocfc(Keypad keypad) => DeviceExtensions.KeypadControlTarget(keypad);
}

/// <summary>
/// The lighting screen's send to several gateways: the call made on each at once, its results
/// listed (EnumerableExtensions.SelectToList).
/// </summary>
public static class ResponseDispatcher
{
    public static System.Collections.Generic.IEnumerable<TResult> iyblxrgtli<TGateway, TResult>(System.Collections.Generic.IEnumerable<TGateway> gateways, System.Func<TGateway, TResult> send)
    {
        return gateways.SelectToList(send);
    }
}

/// <summary>
/// The master setting a group command carries (the lighting screen's): the setting for the given group address
/// (65535: every group), applied as the options say, kept alive for the given time.
/// </summary>
public class SetMasterCommand : MasterSetting
{
    public SetMasterCommand(GroupAddress group, EnumCodec.SetMasterOptions options, uint keepAlive, byte flags)
        : base(new ShortId(group.LogicalAddress), options, keepAlive, flags)
    {
    }
}
