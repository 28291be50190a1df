/*
 * Lists the names of the groups reached by the selected device items, with shared groups merged
 * into one set and the names joined into Value.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

public class GroupsDetail : Detail
{
    public GroupsDetail() : base("Groups:")
    {
    }

    /// <summary>
    /// Returns false for a null selection, for a selection without device items, and when no groups
    /// are found.
    /// </summary>
    public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
    {
        if (items != null)
        {
            IEnumerable<DeviceTreeItem> deviceItems = items.OfType<DeviceTreeItem>();
            if (deviceItems.Any())
            {
                // The set merges a group reached through several devices or emitters into one
                // entry.
                HashSet<Group> groups = new HashSet<Group>();
                foreach (DeviceTreeItem deviceItem in deviceItems)
                {
                    // Each item is handled by the first type test it passes. An item that passes
                    // none of them adds no groups.
                    if (deviceItem is DeviceTreeItemWrapper)
                    {
                        Lamp lamp = (deviceItem as DeviceTreeItemWrapper).Lamp;
                        // A wrapper without a lamp, or with a lamp whose emitters are null,
                        // contributes nothing.
                        if (lamp != null && lamp.Emitters != null)
                        {
                            groups.UnionWith(lamp.Emitters.SelectMany(emitter => emitter.DirectParentGroups));
                        }
                    }
                    else if (deviceItem is G2LinearTreeItem)
                    {
                        IEnumerable<Lamp> lamps = (deviceItem as G2LinearTreeItem).Lamps;
                        groups.UnionWith(lamps.SelectMany(lamp => lamp.Emitters.SelectMany(emitter => emitter.DirectParentGroups)));
                    }
                    else if (deviceItem is DmxOutFixtureTreeItem)
                    {
                        DmxOutFixture fixture = (deviceItem as DmxOutFixtureTreeItem).DmxOutFixture;
                        groups.UnionWith(fixture.Groups);
                    }
                    else if (deviceItem is AnalogOutputTreeItem)
                    {
                        AnalogIoConfiguration analogOutput = (deviceItem as AnalogOutputTreeItem).AnalogOutput;
                        groups.UnionWith(analogOutput.DirectParentGroups);
                    }
                    else if (deviceItem is DimmerTreeItem)
                    {
                        Dimmer dimmer = (deviceItem as DimmerTreeItem).Dimmer;
                        groups.UnionWith(dimmer.Groups);
                    }
                }

                if (groups.Any())
                {
                    // Groups named A and B give "A, B". When no groups are found, Value keeps its
                    // earlier text.
                    Value = string.Join(", ", groups.Select(group => group.Name).ToArray());
                    return true;
                }
                return false;
            }
        }
        return false;
    }
}
