/*
 * Represents the G2 linear on a satellite as a non-editable tree entry. It keeps its own list
 * copied from the satellite's provisioned lamps and an optional parent group. It shows a fixed
 * name built from the satellite's name and ignores renames.
 */
using System.Collections.Generic;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Common;

public class G2LinearTreeItem : DeviceTreeItem {
    private readonly IEnumerable<Lamp> _Lamps;
    private readonly Group _ParentGroup;

    public IEnumerable<Lamp> Lamps => _Lamps;
    public Group ParentGroup => _ParentGroup;

    public override string DisplayName
    {
        get => $"G2 on {Device.Name}";
        set
        {
            return;
        }
    }

    public G2LinearTreeItem(IMessenger messenger, Satellite sat, AppContext appContext, FilterableTreeItem parent, Group parentGroup = null)
        : base(messenger, sat, appContext, parent, true, 30) {
        _Lamps = new List<Lamp>(sat.ProvisionedLamps);
        _ParentGroup = parentGroup;
        SubHeader = "G2 Linear";
        IsEditable = false;
    }
}
