/// <summary>
/// The display label of an enum member (ContactState, PortNumber, IoDirection...). It is an
/// ExtendedDescriptionAttribute, so EnumUtils reads the label as the member's description.
/// </summary>
public class EnumLabelAttribute : ExtendedDescriptionAttribute
{
    public EnumLabelAttribute(string label) : base(label)
    {
    }

    public EnumLabelAttribute(string label, string text) : base(label, text)
    {
    }
}
