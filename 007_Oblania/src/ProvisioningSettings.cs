using System;

/// <summary>
/// The hub provisioning screen's setting whether a newly provisioned hub is linked to the cloud
/// (its API authentication on, on a secure installation). Like ForceRemoteConnection, it is read
/// from the process environment ("LinkToCloud" = "True"/"False"); unset or unreadable, the
/// caller's default holds.
/// </summary>
public class ProvisioningSettings
{
    private const string LinkToCloudVariable = "LinkToCloud";

    public bool ShouldLinkToCloud(bool defaultValue)
    {
        bool result;
        string stringValue = Environment.GetEnvironmentVariable(LinkToCloudVariable);
        if (stringValue != null && bool.TryParse(stringValue, out result))
        {
            return result;
        }

        return defaultValue;
    }
}
