/*
 * Shows a DMX output fixture in the device tree. The base item is built on the fixture's
 * satellite, so its device-level behaviour follows the satellite. The name, subheader and search
 * terms come from the fixture itself. Renaming stores a name derived from the new value and from
 * the names of the location's other fixtures, then sends a fixture message.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Modules.Common;

public class DmxOutFixtureTreeItem : DeviceTreeItem {
    private readonly DmxOutFixture _DmxOutFixture;

    public DmxOutFixture DmxOutFixture => _DmxOutFixture;

    public DmxOutFixtureTreeItem(IMessenger messenger, DmxOutFixture dmx, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true, ushort rebootDelay = 30)
        : base(messenger, dmx.Satellite, appContext, parent, registerForUpdates, rebootDelay) {
        _DmxOutFixture = dmx;
    }

    #region Display Name
    public override string DisplayName
    {
        get => _DmxOutFixture.Name;
        set
        {
            // Null, empty and unchanged names are ignored, so no rename happens and no message is
            // sent for them.
            if (value != null && value != "" && value != _DmxOutFixture.Name)
            {
                _DmxOutFixture.Name = StringHelpers.CreateAllowedNameFromTemplate(value, this._DmxOutFixture.Location.DmxOutFixtures.Where(d => !d.Equals(this._DmxOutFixture)).Select(d => d.Name), true);
                this._messenger.Send(new MessageDefinitions.DmxOutFixtureMessage() { Fixture = this._DmxOutFixture });
            }
        }
    }
    #endregion
    #region Renamability
    public override bool IsRenamable => true;
    #endregion
    #region Subheader
    public override string SubHeader
    {
        get => "DMX Output";
        set
        {
            // The subheader is fixed, so any assignment is discarded.
            return;
        }
    }
    #endregion
    public static string DmxOutCategory => "DMX Out";
    #region Search Terms
    public override IEnumerable<string> OwnSearchTerms
    {
        get
        {
            IEnumerable<string> strings = base.OwnSearchTerms;
            // The fixture name is appended after the base terms so that searching by the fixture
            // name finds this item.
            strings = strings.Concat(new List<string> { DmxOutFixture.Name });
            return strings;
        }
    }
    #endregion
}
