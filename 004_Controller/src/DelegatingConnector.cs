/*
 * Wraps an existing controller as a connection. Open and OpenAsync store the given controller, set
 * the connected flag and start it. Close stops and disposes that same controller, then clears the
 * flag.
 */
using System.Threading.Tasks;

public class DelegatingConnector : ConnectionBase2
{
    private ControllerBase controller;

    public DelegatingConnector()
    {
        // The flag is already true here, before any controller has been stored.
        this.connected = true;
    }

    public override void Open(ControllerBase thing)
    {
        controller = thing;
        this.connected = true;
        controller.Start();
    }

    public override Task OpenAsync(ControllerBase thing)
    {
        controller = thing;
        this.connected = true;
        return controller.StartAsync();
    }

    public override void Close()
    {
        // Close needs a prior Open or OpenAsync, because controller is only assigned there.
        controller.Stop();
        controller.Dispose();
        this.connected = false;
    }

    public override ControllerBase GetSession()
    {
        return controller;
    }
}
