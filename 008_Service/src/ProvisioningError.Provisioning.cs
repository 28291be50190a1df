/// <summary>A failure's text under the name NetworkProvisioner reads it by.</summary>
public abstract partial class ProvisioningError
{
    public string Failure { get { return EventMessage; } }
}
