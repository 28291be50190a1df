/*
 * Wraps a distributed controller as an editable device entry in the tree. The controller is handed
 * to the base item as its device, and a typed reference is also kept for callers.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

public class DistributedControllerTreeItem : DeviceTreeItem {
    private readonly DistributedController _DistributedController;

    public DistributedController Controller => _DistributedController;

    public DistributedControllerTreeItem(IMessenger messenger, DistributedController dmx, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true, ushort rebootDelay = 30)
        : base(messenger,dmx, appContext, parent, registerForUpdates, rebootDelay) {
        _DistributedController = dmx;
        // The subheader is set once here from the device type text and is not updated later by
        // this class.
        SubHeader = dmx.GetDeviceTypeText();
        IsEditable = true;
    }

    public static string DistributedControllerCategory => "DistributedControllers";
}
