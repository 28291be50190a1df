/// <summary>A failure's text (its event message).</summary>
public abstract partial class ProvisioningError
{
    public string Failure { get { return EventMessage; } }

    public string description { get { return EventMessage; } }
}
