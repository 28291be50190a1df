/*
 * Abstract base for objects that start and stop stack sessions and raise events when sessions are
 * added, activated or deactivated. Activation and deactivation also flip the flag behind
 * IsConnected, so it reflects whichever of those two events was raised last.
 */
using System;
using System.Threading.Tasks;

public abstract class SessionEventSource
{
    public abstract StackSessionBase GetStackSession();
    public abstract void Start();
    public abstract void Stop();
    public abstract Task StartAsync();

    public bool IsConnected
    {
        get
        {
            return activeState;
        }
    }

    public event EventHandler<SessionEventArgs> SessionAdded;
    public event EventHandler<SessionEventArgs> SessionActivated;
    public event EventHandler<SessionEventArgs> SessionDeactivated;
    public event EventHandler<EventArgs> StateChanged;

    protected virtual void OnSessionAdded(StackSessionBase session)
    {
        // The handler is copied to a local first, so an unsubscribe between the null check and the
        // call cannot leave a null delegate to invoke.
        EventHandler<SessionEventArgs> Connectevent = SessionAdded;
        Connectevent?.Invoke(this, new SessionEventArgs(session));
    }
    protected virtual void OnSessionActivated(StackSessionBase session)
    {
        EventHandler<SessionEventArgs> Connectevent = SessionActivated;
        activeState = true;
        Connectevent?.Invoke(this, new SessionEventArgs(session));
    }
    protected virtual void OnSessionDeactivated(SessionConnection connection)
    {
        EventHandler<SessionEventArgs> Connectevent = SessionDeactivated;
        activeState = false;
        Connectevent?.Invoke(this, new SessionEventArgs(connection));
    }
    protected virtual void OnStateChanged()
    {
        EventHandler<EventArgs> Connectevent = StateChanged;
        Connectevent?.Invoke(this, new EventArgs());
    }

    protected SessionEventSource()
    {
    }

    /// <summary>
    /// The default is a no-op, and StartSessionAsync below returns an already completed task, so
    /// overriding either is optional.
    /// </summary>
    public virtual void StartSession(StackSessionBase session)
    {

    }

    public virtual Task StartSessionAsync(StackSessionBase session)
    {
        return Task.FromResult(0);
    }    

    protected bool activeState;
}
