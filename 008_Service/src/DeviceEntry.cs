/// <summary>
/// A container for a device key and a device.
/// </summary>
public class DeviceEntry
{
    public mnpsnfkcrx Key;

    public NodeRef Device;

    public DeviceEntry(mnpsnfkcrx key, NodeRef device)
    {
        Key = key;
        Device = device;
    }

    /// <summary>
    /// With exact set, a conflict is any address that differs from this entry's own. Otherwise a
    /// conflict is one of the two relations checked below.
    /// </summary>
    public bool Conflicts(DeviceAddress address, bool exact)
    {
        var own = Key.dtccojyyrh;

        if (exact)
        {
            return !kltrackrck.wxwowevshy(own, address);
        }

        return kltrackrck.wxwowevsib(address, own) || kltrackrck.wxwowevshz(address, own);
    }
}
