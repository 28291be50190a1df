using System;

/// <summary>
/// A device's ZigBee (Ember) firmware version as it reports it: "major.minor.build", optionally with "+suffix"
/// (Device.GetEmberVersion reads the same form).
/// </summary>
public static class EmberVersionHelper
{
    public static bool IsValidVersion(string version)
    {
        if (string.IsNullOrWhiteSpace(version))
        {
            return false;
        }

        string[] parts = version.Split('+')[0].Split('.');
        int number;
        return parts.Length == 3 && Array.TrueForAll(parts, p => int.TryParse(p, out number));
    }
}
