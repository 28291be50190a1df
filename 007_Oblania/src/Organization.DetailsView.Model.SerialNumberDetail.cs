/*
 * Shows the serial number when exactly one non-linear device item is selected.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

public class SerialNumberDetail : Detail
{
    public SerialNumberDetail() : base("Serial Number:")
    {
    }

    public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
    {
        if (items != null && items.Count() == 1)
        {
            FilterableTreeItem item = items.FirstOrDefault();
            if (item != null && item is DeviceTreeItem && !(item is G2LinearTreeItem))
            {
                DeviceTreeItem deviceItem = item as DeviceTreeItem;
                Device device = deviceItem.Device;
                // A missing or virtual device still makes the detail apply, but Value keeps its
                // previous text, for example the serial number of the earlier selection.
                if (device != null && !device.IsVirtual)
                {
                    Value = device.SerialNumber;
                }
                return true;
            }
        }
        return false;
    }
}
