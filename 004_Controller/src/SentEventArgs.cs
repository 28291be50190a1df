/*
 * Holds a packet being sent, the interface header it travels through and a timestamp, with every
 * property freely settable.
 */
using System;

public class SentEventArgs
{
    private InterfaceHeader m_Route;
    private Packet2 m_Header;
    private DateTime m_Timestamp;

    public InterfaceHeader Route
    {
        get { return m_Route; }
        set { m_Route = value; }
    }

    public Packet2 Header
    {
        get { return m_Header; }
        set { m_Header = value; }
    }

    public DateTime Timestamp
    {
        get { return m_Timestamp; }
        set { m_Timestamp = value; }
    }
}
