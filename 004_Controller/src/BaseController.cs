/*
 * Manages a controller session behind a connection object that raises events and tracks a
 * connected flag. ClientConnection either builds a new ConfiguredController from its bind address
 * or adopts a supplied pipe, then starts it, synchronously or asynchronously. Close stops,
 * disposes and clears that session. The connected flag is written by the event helpers and by the
 * open and close methods, and IsSendRetryEnabled reports it.
 */
using Oblania.Controller.Response;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public abstract class ConnectionBase2
{
    protected bool connected;

    public abstract ControllerBase GetSession();

    public abstract void Close();

    public abstract void Open();

    public abstract Task OpenAsync();

    public event EventHandler<ConnectionEventArgs> DataReceived;
    public event EventHandler<ConnectionEventArgs> Connected;
    public event EventHandler<ConnectionEventArgs> Disconnected;
    
    public event EventHandler<EventArgs> Stopped;

    protected virtual void OnDataReceived(ControllerBase session)
    {
        // Copying the delegate to a local means a handler removed after the null check cannot
        // cause a null invocation.
        EventHandler<ConnectionEventArgs> handler = DataReceived;
        if (handler != null)
            handler(this, new ConnectionEventArgs(session));
    }

    protected virtual void OnConnected(ControllerBase session)
    {
        EventHandler<ConnectionEventArgs> handler = Connected;

        // The flag is set before handlers run, so they already see IsSendRetryEnabled as true.
        connected = true;

        if (handler != null)
            handler(this, new ConnectionEventArgs(session));
    }

    protected virtual void OnDisconnected(UsbDongleConnection reason)
    {
        EventHandler<ConnectionEventArgs> handler = Disconnected;

        // The flag is cleared before handlers run, so they see IsSendRetryEnabled as false.
        connected = false;

        if (handler != null)
            handler(this, new ConnectionEventArgs(reason));
    }

    protected virtual void OnStopped()
    {
        EventHandler<EventArgs> handler = Stopped;

        if (handler != null)
            handler(this, new EventArgs());
    }

    public bool IsSendRetryEnabled
    {
        get { return connected; }
    }

    /// <summary>
    /// The base version ignores the pipe, so only subclasses that override it use it.
    /// </summary>
    public virtual void Open(ControllerBase dataPipe)
    {
        
    }

    public virtual Task OpenAsync(ControllerBase dataPipe)
    {
        // Returns an already completed task so callers can await the base version.
        return Task.FromResult(0);
    }
}

public class ClientConnection : ConnectionBase2
{
    protected ConfiguredController session;
    private string m_bindAddress;

    public override ControllerBase GetSession()
    {
        return session;
    }

    public ClientConnection(string bindAddress = null)
    {
        m_bindAddress = bindAddress;
    }

    public override void Close()
    {
        // With no session, Close only resets the flag, so calling it twice or before Open does
        // nothing more.
        if (session != null)
        {
            session.Stop();
            session.Dispose();
            session = null;
        }

        connected = false;
    }

    public override void Open()
    {
        session = new ConfiguredController(m_bindAddress);

        if (session != null)
        {
            connected = true;

            session.Start();
        }
    }

    public override async Task OpenAsync()
    {
        session = new ConfiguredController(m_bindAddress);

        if (session != null)
        {
            // The flag becomes true before StartAsync is awaited, so it reads true while startup
            // is still running.
            connected = true;

            await session.StartAsync();
        }
    }

    public override void Open(ControllerBase dataPipe)
    {
        // If the pipe is not a ConfiguredController, the cast gives null and the connected flag
        // keeps its earlier value.
        session = dataPipe as ConfiguredController;

        if (session != null)
        {
            connected = true;

            session.Start();
        }
    }

    public override async Task OpenAsync(ControllerBase dataPipe)
    {
        session = dataPipe as ConfiguredController;

        if (session != null)
        {
            connected = true;

            await session.StartAsync();
        }
    }
}
