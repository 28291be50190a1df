/// <summary>A failure's text under the names NetworkProvisioner and SatelliteCloudPublisher read it by.</summary>
public abstract partial class ProvisioningError
{
    public string Failure { get { return EventMessage; } }

    public string description { get { return EventMessage; } }
}
