/*
 * Wraps an on/off API authentication choice as a setting option, storing 1 for enabled and 0
 * otherwise.
 */
using Oblania.Data.Entities;

public class ApiAuthOption : SettingOption
{
    public int AckValue { get; set; }

    public override int Value => AckValue;

    public string DisplayValue => SatelliteCloud.GetHubOAuthMode(AckValue == 1);

    public ApiAuthOption(bool enabled)
    {
        AckValue = enabled ? 1 : 0;
    }
}
