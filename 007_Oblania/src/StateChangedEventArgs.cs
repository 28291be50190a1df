/*
 * Event data holding an on/off flag that is set once in the constructor and then read-only.
 */
using System;

public class StateChangedEventArgs : EventArgs
{
    private bool isOn;

    public bool IsOn
    {
        get
        {
            return isOn;
        }
    }

    public StateChangedEventArgs(bool isOn)
    {
        this.isOn = isOn;
    }
}
