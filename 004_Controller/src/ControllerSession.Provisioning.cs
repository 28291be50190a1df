/// <summary>
/// The session's account as NetworkProvisioner's hub provisioning reads it: its settings' account label
/// and secret.
/// </summary>
public partial class ControllerSession
{
    public string AccountId { get { return Settings.Account.Label; } }

    public string PreSharedLinkKey { get { return Settings.Account.Secret; } }
}
