/*
 * A lamp-settings context for keypad buttons that reports no dimming or color support and no color
 * director; its flag setters discard any value assigned.
 */
using System.Windows.Threading;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.LampControl;

public class StubLampSettings : KeypadButtonContext
{
    public bool SupportsDimming
    {
        get
        {
            return false;
        }
        set
        {}
    }

    public bool SupportsColor
    {
        get
        {
            return false;
        }
        set
        {}
    }

    public ColorDirectorViewModel ColorDirectorDisplay
    {
        get { return null; }
    }
}
