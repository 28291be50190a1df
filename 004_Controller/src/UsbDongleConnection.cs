/*
 * A controller connection set up from options. It picks a loopback transport, or a console writer
 * on the given port, then starts immediately. If start throws, the error is logged and rethrown.
 * Afterwards a transaction manager is created over the transport if none exists yet.
 */
using System;

public class UsbDongleConnection : ControllerBase
{
    private readonly ConnectionOptions options;

    public UsbDongleConnection(ConnectionOptions usbDevice)
    {
        this.options = usbDevice;
        // Loopback takes precedence over Port. If neither is set, this constructor assigns no
        // transport.
        if (this.options.UseLoopback)
        {
            this.transport = new LoopbackTransport();
        }
        else if (this.options.Port != null)
        {
            this.transport = new ConsoleWriter(this.options.Port);
        }
        isStarted=false;

        try
        {
            this.Start();
        }
        catch (Exception e)
        {
            Diagnostics2.Logger.Log("Unknown exception while connecting USB Dongle.");
            throw e;
        }

        // The transaction manager is created only after Start has returned, and only if none
        // exists yet.
        if (transactions == null)
        {
            transactions = new TransactionManager(this.transport);
        }
    }

    public ConnectionOptions Options => options;
}
