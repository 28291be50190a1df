/*
 * Two session states. NoOpSessionState holds no session: every action does nothing and
 * GetStackSession returns null. ForwardingSessionState cannot start on its own and must be handed
 * a session, which it then opens, closes and disposes.
 */
using System;

public class NoOpSessionState : SessionEventSource
{
    public override StackSessionBase GetStackSession()
    {
        return null;
    }

    public override void Start()
    {

    }

    public override void Stop()
    {

    }

    public override System.Threading.Tasks.Task StartAsync()
    {
        return System.Threading.Tasks.Task.FromResult(0);
    }
}

public class ForwardingSessionState : SessionEventSource
{
    private StackSessionBase session;

    public ForwardingSessionState()
    {
        // The state is marked active as soon as it is constructed, before any session is attached.
        this.activeState = true;
    }

    public override void Start()
    {
        // This state has no session of its own to start; use StartSession or StartSessionAsync
        // instead.
        throw new NotSupportedException();
    }

    public override System.Threading.Tasks.Task StartAsync()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Records the session and opens it synchronously, as StartSessionAsync does asynchronously.
    /// </summary>
    public override void StartSession(StackSessionBase stackSession)
    {
        this.session = stackSession;
        this.session.Open();
    }

    public override System.Threading.Tasks.Task StartSessionAsync(StackSessionBase stackSession)
    {
        this.session = stackSession;
        return this.session.OpenAsync();
    }

    public override void Stop()
    {
        // Stop needs a session from StartSession or StartSessionAsync; without one, session is
        // null and this throws.
        this.session.Close();
        this.session.Dispose();
    }

    public override StackSessionBase GetStackSession()
    {
        return this.session;
    }
}
