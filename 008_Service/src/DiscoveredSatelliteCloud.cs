/// <summary>
/// A hub found by discovery: its serial number and the address it answered from.
/// </summary>
public class DiscoveredSatelliteCloud : Oblania.Data.Entities.ProvisioningObject
{
    public string SerialNumber { get; set; }

    public string Address { get; set; }

    /// <summary>A hub's serial number is its MAC address.</summary>
    public string MACAddress { get { return SerialNumber; } }

    /// <summary>
    /// The hub's family and radio and iMX firmware versions, which NetworkProvisioner copies to the hub it
    /// creates: 006's discovery reply carries none of them, so discovery leaves them unset.
    /// </summary>
    public EnumCodec.DeviceFamilyType deviceFamilyType { get; set; } = EnumCodec.DeviceFamilyType.Unknown;

    public string emberVersion { get; set; }

    public string imxVersion { get; set; }
}
