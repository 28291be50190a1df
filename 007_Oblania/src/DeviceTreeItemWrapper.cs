/*
 * Exposes a Lamp as a device tree item and keeps a typed reference, so callers get the Lamp
 * without casting.
 */
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.Utils;
using GalaSoft.MvvmLight.Messaging;

public class DeviceTreeItemWrapper : DeviceTreeItem
{
    private readonly Lamp _lamp;

    public Lamp Lamp { get { return _lamp; } }

    /// <summary>
    /// The interval defaults to 30 and is passed on, with a fixed true flag, to the base
    /// constructor.
    /// </summary>
    public DeviceTreeItemWrapper(IMessenger messenger, Lamp lamp, AppContext context, FilterableTreeItem parent, ushort interval = 30) : base(messenger, lamp, context, parent, true, interval)
    {
        _lamp = lamp;
    }
}
