/*
 * Opens a device session over a transport chosen from its config. The HID-UART transport is chosen
 * when the mjorafrkiw flag is set, and otherwise a serial transport is used when mjorafrkip is
 * present. The connection opens immediately; a failure is logged and rethrown.
 */
using System;

public class SessionConnection : StackSessionBase
{
    private readonly SessionConfig config;

    public SessionConnection(SessionConfig sessionConfig)
    {
        config = sessionConfig;
        if (config.mjorafrkiw)
        {
            this.adapter = new HidUartTransport();
        }
        else if (config.mjorafrkip != null)
        {
            this.adapter = new SerialTransport(config.mjorafrkip);
        }
        this.opened = false;

		try
		{
			Open();
		}
		catch( Exception e )
		{
			Logger.Instance.Write(StringTable.Resolve(62), new object[0]);
			throw e;
		}

		// The store is created only after a successful Open, and only when none exists yet.
		if (store == null)
		{
			store = new unnshajbst(this.adapter);
		}
    }

	public SessionConfig Config
	{
		get
		{
			return config;
		}
	}
}
