/*
 * Two more Detail subclasses fill Value from the selected tree items. The parent-satellite detail
 * accepts any number of G2 linear items, provided they share exactly one parent ZigBee device, and
 * it shows that device's name. The ports detail accepts one analog output and shows the ports it
 * covers as a single number or an inclusive range.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.MockUp.Modules.Common;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.Organization
{

    public class ParentSatelliteDetail : Detail
    {
        public ParentSatelliteDetail()
			: base("Parent Satellite:")
        {
        }

        public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
        {
            Value = ""; // by default we print an empty string.
            if (items != null)
            {
                // A single item of another type makes the whole selection inapplicable.
                if (items.Where(sl => !(sl is G2LinearTreeItem)).Any())
                    return false;
                else
                {
                    // Distinct collapses items that share a parent, so several items under one
                    // satellite give a count of 1. An empty selection gives a count of 0, and the
                    // method returns false.
                    IEnumerable<Device> parentDevices = items.Select(sm => (sm as G2LinearTreeItem).Device.ParentZigBeeDevice).Distinct();
                    if (parentDevices.Count() == 1)
                    {
                        Value = parentDevices.First().Name;

                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class PortsDetail : Detail
    {
        public PortsDetail()
			: base("Port(s):")
        {
        }

        public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
        {
            Value = ""; // by default we print an empty string.
            if (items != null && items.Any())
            {
                if (items.Any(sv => !(sv is AnalogOutputTreeItem)) || items.Count() > 1)
                {
                    return false;
                }
                else
                {
                    AnalogIoConfiguration config = (items.First() as AnalogOutputTreeItem).AnalogOutput;

                    // Both values are cast to int so that the range arithmetic below works on
                    // plain integers.
                    int startChannel = (int)config.FirstPortNumber;
                    int num = (int)config.NumberOfPorts;
                    if (num == 1)
                    {
                        Value = startChannel.ToString();
                    }
                    else
                    {
                        // The span is inclusive: first port 3 with 2 ports shows "3 - 4".
                        Value = $"{startChannel} - {startChannel + num - 1}";
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
