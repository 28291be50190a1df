/*
 * Builds the socket client for a device connection, choosing the client type from a connection
 * mode or, in the older path, a port number. A static override can replace the mode-based
 * creation.
 */
using System;

public class DeviceSocketFactory
{
    /// <summary>
    /// When set, every Create call is routed here instead of the switch below. Being static, it
    /// affects all callers.
    /// </summary>
    internal static Func<ConnectionMode, string, byte[], MessageSocket> CreateOverride = null;

    [Obsolete("Callers should use the Create TCP socket that takes an enum instead of port number.")]
    public static DeviceSocket CreateByPort(String host, int port, byte[] key)
    {
        switch (port)
        {
            case 8124:
            {
                return new DeviceSocketClient(host, key);
            }

            case 8125:
            {
                return new DeviceStreamClient(host);
            }
        }

        throw new Exception(StringTable.Resolve(27704));
    }

    public static MessageSocket Create(ConnectionMode mode, String host, byte[] key = null)
    {
        if (CreateOverride != null)
        {
            return CreateOverride(mode, host, key);
        }

        // Mode On ignores the key. Any mode other than On or Off falls through to the exception.
        switch (mode)
        {
            case ConnectionMode.On:
            {
                return new DeviceStreamClient(host);
            }

            case ConnectionMode.Off:
            {
                return new DeviceSocketClient(host, key);
            }
        }

        throw new Exception(StringTable.Resolve(27670));
    }
}
