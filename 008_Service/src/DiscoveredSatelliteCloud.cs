/// <summary>
/// A hub found by discovery: its serial number and the address it answered from.
/// </summary>
public class DiscoveredSatelliteCloud : Oblania.Data.Entities.ProvisioningObject
{
    public string SerialNumber { get; set; }

    public string Address { get; set; }
}
