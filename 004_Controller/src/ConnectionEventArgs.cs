using System;

/// <summary>
/// Event data carrying a connection.
/// </summary>
public class ConnectionEventArgs : EventArgs
{
    private ControllerBase connection;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="response"></param>
    public ConnectionEventArgs(ControllerBase response)
    {
        // The argument is stored as the connection even though its name says response.
        this.connection = response;
    }

    /// <summary>
    /// Return the connection
    /// </summary>
    public ControllerBase Connection => connection;
}
