/// <summary>The report's text as the hub provisioning screen logs it.</summary>
public abstract partial class ProvisioningError
{
    public string exajulkavh => EventMessage;
}
