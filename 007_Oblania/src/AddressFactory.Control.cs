using Oblania.Data.Entities;

/// <summary>
/// The lighting screen's send to several gateways: the call made on each at once, its results
/// listed (EnumerableExtensions.SelectToList).
/// </summary>
public static class ResponseDispatcher
{
    public static System.Collections.Generic.IEnumerable<TResult> SendToAll<TGateway, TResult>(System.Collections.Generic.IEnumerable<TGateway> gateways, System.Func<TGateway, TResult> send)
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
