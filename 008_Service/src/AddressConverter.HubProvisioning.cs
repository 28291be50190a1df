/// <summary>A network's extended PAN id from its text (ToExtendedPanId).</summary>
public static partial class AddressConverter
{
    public static Key8 htmfgbqlpr(string text)
    {
        return ToExtendedPanId(text);
    }
}
