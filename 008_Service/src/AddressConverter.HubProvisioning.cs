/// <summary>A network's extended PAN id under the name SatelliteCloudPublisher reads it by (ToExtendedPanId).</summary>
public static partial class AddressConverter
{
    public static Key8 htmfgbqlpr(string text)
    {
        return ToExtendedPanId(text);
    }
}
