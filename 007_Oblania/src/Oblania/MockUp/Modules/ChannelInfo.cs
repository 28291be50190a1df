/*
 * Pairs an integer channel with a display name, both set through the constructor.
 */
using System;

namespace Oblania.MockUp.Modules;

public class ChannelInfo
{

    public int Channel { get; set; }

    public string DisplayName { get; set; }

    public ChannelInfo(int bChannel, String bDisplayName)
    {
        Channel = bChannel;
        DisplayName = bDisplayName;

    }
}
