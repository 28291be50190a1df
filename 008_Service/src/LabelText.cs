/// <summary>
/// Holds three public, mutable static label strings shared program-wide.
/// </summary>
public static class LabelText
{
    public static string PrimaryLabel = "1.1.1";
    public static string SecondaryLabel = "JyQt";
    public static string TertiaryLabel = "JQNj";
}
