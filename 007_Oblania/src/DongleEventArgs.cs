using System;

/// <summary>
/// What the ZigBee USB dongle's driver passes with its connected/removed events; the handlers (the detail screen,
/// the ZigBee prompt) read only that the event came.
/// </summary>
public class DongleEventArgs : EventArgs
{
}
