/// <summary>
/// Pairs a channel number with the name shown for it.
/// </summary>
public class ChannelDescriptor
{
    public int Channel { get; set; }
    public string DisplayName { get; set; }
    public ChannelDescriptor(int ch, string name)
    {
        Channel = ch;
        DisplayName = name;
    }
}
