/*
 * Wraps a Dimmer entity as a tree node built on its device. Renaming gives it a name checked
 * against the other dimmers at its location, then announces the change through the messenger. Its
 * name is added to the inherited search terms.
 */
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Modules.Common;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Dimmer for the Devices.
/// </summary>
public class DimmerTreeItem : DeviceTreeItem
{
    private readonly Dimmer dimmer;

    public Dimmer Dimmer
    {
        get { return dimmer; }
    }

    public DimmerTreeItem(IMessenger parentMessenger, Dimmer actualDimmer, AppContext parent,
        FilterableTreeItem parentItem, bool expandAll = true, ushort parentProgress = 30) : base(
        parentMessenger, actualDimmer.Device,  parent, parentItem, expandAll, parentProgress)
    {
        dimmer = actualDimmer;
    }


    public override string DisplayName
    {
        get { return dimmer.Name; }
        set
        {
            // Null, empty or unchanged names are ignored, so no rename and no message happen.
            if (value != null && value != "" && value != dimmer.Name)
            {
                // The dimmer itself is left out, so its current name isn't counted among the
                // existing names.
                dimmer.Name = StringHelpers.CreateAllowedNameFromTemplate(value,
                    dimmer.Location.Dimmers.Where(he => !he.Equals(dimmer)).Select(hf => hf.Name), true);

                // Sent only after the name is stored, so receivers see the new name.
                _messenger.Send(new MessageDefinitions.DimmerMessage { Dimmer = dimmer });
            }
        }
    }

    public static string ItemKind
    {
        get { return "Dimmer"; }
    }

    public override bool IsRenamable
    {
        get { return true; }
    }

    public override string SubHeader
    {
        get { return "Dimmer"; }
        // Assignments are discarded; the header stays "Dimmer".
        set { }
    }

    public override IEnumerable<string> OwnSearchTerms
    {
        get
        {
            var returnValue = base.OwnSearchTerms;
            // Appends the dimmer's name after the inherited terms.
            returnValue = returnValue.Concat(new List<string> {Dimmer.Name});
            return returnValue;
        }
    }
}
