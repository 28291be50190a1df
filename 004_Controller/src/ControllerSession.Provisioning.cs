/// <summary>
/// The session's account under the names NetworkProvisioner's hub provisioning reads (its settings' account
/// label and secret).
/// </summary>
public partial class ControllerSession
{
    public string AccountId { get { return Settings.Account.Label; } }

    public string PreSharedLinkKey { get { return Settings.Account.Secret; } }
}
