/*
 * Event data that carries the stack session the event concerns.
 */
using System;

public class SessionEventArgs : EventArgs
{
    private StackSessionBase session;

    public StackSessionBase Session
    {
        get { return session; }
    }

    public SessionEventArgs(StackSessionBase stackSession)
    {
        this.session = stackSession;
    }
}
