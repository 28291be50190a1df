/*
 * Builds the connection object for a controller address, picking a secured connection, which also
 * takes the mac bytes, or an unsecured one, from either a port number or a connection kind.
 */
using System;

public class ConnectionFactory
{
	[Obsolete("Callers should use the Create TCP socket that takes an enum instead of port number.")]
	public static ConnectionBase CreateLegacy(string ip_address, int port_number, byte[] mac)
	{
		switch(port_number)
		{
			case 8124:
				return new SecuredConnection(ip_address, mac);

			case 8125:
				return new UnsecuredConnection(ip_address);

			default:
				throw new Exception("unexpected port number for TCP connection");
		}
	}

	public static CommandChannel Create(TcpConnectionType kind, string ip_address, byte[] mac = null)
	{
		// When this delegate is assigned it alone builds the channel for every kind, and the
		// switch below is skipped.
		if (CreateOverride != null)
		{
			return CreateOverride(kind, ip_address, mac);
		}

		switch (kind)
		{
			case TcpConnectionType.Unsecured:
				return new UnsecuredConnection(ip_address);

			case TcpConnectionType.Secured:
				return new SecuredConnection(ip_address, mac);

			default:
				throw new Exception("Unexpected type of TCP connection.");
		}
	}

	internal static Func<TcpConnectionType, string, byte[], CommandChannel> CreateOverride;
}
