/*
 * A tree node for a satellite device. Its sub-header reports how many linear lamps the satellite
 * drives, and it starts with the satellite's provisioned lamps as its addressed devices.
 */
using System.Linq;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

public class SatelliteTreeItem : DeviceTreeItem
{
    private readonly Satellite _satellite;
    private HashSet<Device> _allAddressedDevices;

    public Satellite Satellite => _satellite;

    public HashSet<Device> AllAddressedDevices
    {
        get => _allAddressedDevices;
        set
        {
            _allAddressedDevices = value;
            RaisePropertyChanged(() => AllAddressedDevices);
        }
    }

    public override string SubHeader
    {
        get
        {
            if (_satellite.NumLinearOnNetwork > 0 || _satellite.ProvisionedLamps.Count() > 0)
            {
                // Provisioned lamps take precedence over the network count. With 0 provisioned and
                // NumLinearOnNetwork 4, this gives "N3 Satellite with 4 Linear"; with 3
                // provisioned and 5 on the network, it gives 3.
                int count = _satellite.ProvisionedLamps.Count() == 0 ? _satellite.NumLinearOnNetwork : _satellite.ProvisionedLamps.Count();
                return "N3 Satellite with " + count + " Linear";
            }
            else
            {
                return "N3 Satellite";
            }
        }
        set { }
    }

    public SatelliteTreeItem(IMessenger messenger, Satellite satellite, AppContext runner,
        FilterableTreeItem parent, bool canAddRemove = true, ushort sortOrder = 30) : base(messenger, satellite, runner, parent, canAddRemove, sortOrder)
    {
        _satellite = satellite;
        // The lamps are copied into a new set, so later changes to this set do not alter the
        // satellite's own lamp collection.
        AllAddressedDevices = new HashSet<Device>(_satellite.ProvisionedLamps);
    }

    public static string SatellitesKey => "Satellites";
}
