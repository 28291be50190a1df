/*
 * Gives an IP address detail for a tree selection. IsApplicableTo clears Value and rejects null
 * input, any non-device item and any device that is not a SatelliteCloud. Otherwise a remote
 * connection reports "Remote Connection", and a single item gets its address from
 * AddressFormatter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

public class ServiceDetail : Detail
{
    private readonly AppContext _context;

    public ServiceDetail(AppContext context) : base("IP Address:")
    {
        _context = context;
    }

    public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> selectedItems)
    {
        Value = String.Empty;

        if (selectedItems != null)
        {
            if (selectedItems.Any(child => !(child is DeviceTreeItem))) return false; // if group selected, no IP...
            if (!selectedItems.OfType<DeviceTreeItem>().Select(mib => mib.Device).All(device => device is SatelliteCloud)) return false; // ...or if a non-satellite device selected

            if (_context.IsRemoteConnection)
            {
                Value = "Remote Connection";
                return true;
            }

            // An empty selection passes both checks above, so it returns false here because the
            // count is zero.
            if (selectedItems.Count() != 1) return false;
            Value = _context.AddressFormatter.GetIpAddress(selectedItems.OfType<DeviceTreeItem>().Select(mib => mib.Device).OfType<SatelliteCloud>().First());
            return true;
        }

        return false;
    }
}
