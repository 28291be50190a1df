/*
 * Connects each cloud satellite as a pair of controllers and registers the pair, with a hub
 * session, in the shared Entries map. One controller is remote and uses the selected transport;
 * the other is local and targets the satellite's Bluetooth logical address. Discovery yields
 * nothing, so ConnectMatchingHubAsync builds its own record from the satellite's serial number and
 * location and passes it to AddControllerAsync. That method picks a transport from the hub's
 * environment setting, connects the remote controller and then the local one, checks the local
 * link with a satellite-parameters query, and only then opens a session. On failure it disconnects
 * what it opened and records a placeholder controller that carries the failure status.
 */
using StatusCodes = EnumCodec;
using com.oblania.API.Interfaces;
using Oblania.Controller.Response;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Types;
using Oblania.UI;
using Oblania.UI.Reporting;
using Oblania.Utils;
using NodaTime;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

public class HubControllerService : CloudHub
{
	/// <summary>
	/// Record built for each satellite in place of a discovered hub; ConnectMatchingHubAsync fills
	/// only SerialNumber and LocationId.
	/// </summary>
	internal class RemoteSatellite : DiscoveredSatelliteCloud
	{
		public DateTime LastSeen
		{
			get;
			set;
		}

		public bool IsOnline
		{
			get;
			set;
		}

		public bool IsEnabled
		{
			get;
			set;
		}

		public bool IsProvisioned
		{
			get;
			set;
		}

		public bool IsRemote
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		public Guid SessionId
		{
			get;
			set;
		}

		public Guid LocationId
		{
			get;
			set;
		}

		public bool HasKetranetKey
		{
			get;
			set;
		}

		public StatusCodes.DeviceFamilyType FamilyType { get; private set; }

		public string Firmware
		{
			get;
			set;
		}

		public string Model
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Account token captured once at construction and passed to both controller configs for every
	/// satellite.
	/// </summary>
	private string accessToken;

	public HubControllerService(ControllerSession session)
		: base(session)
	{
		accessToken = session.Settings.Account.Token;
	}

	protected override async Task<IEnumerable<DiscoveredSatelliteCloud>> DiscoverHubsAsync(IList<SatelliteCloud> satellites)
	{
		// Returns an empty set, so ConnectMatchingHubAsync receives no discovered records for any satellite.
		return new DiscoveredSatelliteCloud[0];
	}

	protected override async Task ConnectMatchingHubAsync(SatelliteCloud satellite, IEnumerable<DiscoveredSatelliteCloud> discovered)
	{
		RemoteSatellite res = new RemoteSatellite
		{
			SerialNumber = satellite.SerialNumber,
			LocationId = satellite.Location.Id
		};
		// throwOnError is false here, so a failure is logged and recorded as a placeholder
		// controller instead of reaching the caller.
		await AddControllerAsync(satellite, res, false);
	}

	public override async Task AddControllerAsync(SatelliteCloud satellite, DiscoveredSatelliteCloud discovered, bool throwOnError = false)
	{
		// A new 16-byte buffer is used unless the satellite is provisioned and its location
		// carries a key, in which case the location's array is passed instead.
		byte[] key = new byte[16];
		if (satellite.IsProvisioned && satellite.Location.KetranetKey != null)
		{
			key = satellite.Location.KetranetKey;
		}
		Exception ex = null;
		LinkStateCodes.N4StatusCode status = LinkStateCodes.N4StatusCode.SUCCESS;
		try
		{
			IRemoteTransport transport = new DefaultTransport();
			// "Test" and "Local" replace the default transport; any other environment value keeps
			// DefaultTransport. The same transport instance is shared by the remote and local
			// controllers.
			if (Hub.Settings.Environment == "Test")
			{
				transport = new TestTransport();
			}
			if (Hub.Settings.Environment == "Local")
			{
				// The LocalBrokerHost setting (default 10.8.8.74) may point it at another broker: a host, or host:port (port 1883 by default).
				string[] broker = Oblania.MockUp.Properties.Settings.Default.LocalBrokerHost.Split(':');
				LocalTransport localTransport = new LocalTransport
				{
					Host = broker[0],
					Port = broker.Length > 1 ? int.Parse(broker[1]) : 1883,
					UseTls = false
				};
				transport = localTransport;
			}
			PanController remoteController = new PanController(new RemoteControllerConfig(satellite.Location.Id, satellite.SerialNumber, key, accessToken, transport))
			{
				Name = "Remote for " + satellite.SerialNumber
			};
			await remoteController.ConnectAsync();
			remoteController.LongAddress = satellite.LongAddress;
			// The remote controller must be connected before the local controller is created, so a
			// failure here stops the sequence early.
			if (!remoteController.IsConnected)
			{
				remoteController.Disconnect();
				AppLog.Instance.Error("Unable to init remote usb connection to hub {0}", satellite.SerialNumber);
				status = LinkStateCodes.N4StatusCode.CONNECTION_ERROR;
				throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(satellite, "N4 Remote KC init failed!"));
			}
			remoteController.SetTarget(DeviceExtensions.ToDeviceParams(satellite));
			PanController localController = new PanController(new LocalControllerConfig(satellite.Location.Id, satellite.SerialNumber, key, accessToken, transport))
			{
				Name = "Local for " + satellite.SerialNumber
			};
			await localController.ConnectAsync();
			localController.SetTarget(new DeviceAddress(satellite.LogicalAddress, 0ul), satellite.LogicalAddress, StatusCodes.InterfaceType.Bluetooth);
			localController.LongAddress = satellite.LongAddress;
			// The local link counts as working only once a GetSatelliteParams request over it
			// succeeds.
			GenericHandler handler = (await localController.SendAsync(localController.GetSatelliteParams)) as GenericHandler;
			if (!localController.IsConnected || handler.WasNotSuccessful())
			{
				// Connection state is read before Disconnect so the two failures can be told
				// apart: a dropped link gives CONNECTION_ERROR, while a connected link whose query
				// failed gives UNAUTHORIZED.
				bool localConnected = localController.IsConnected;
				localController.Disconnect();
				remoteController.Disconnect();
				if (!localConnected)
				{
					AppLog.Instance.Error("Unable to init ketranet connection to hub {0}", satellite.SerialNumber);
					status = LinkStateCodes.N4StatusCode.CONNECTION_ERROR;
					throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(satellite, "N4 Local KC init failed!"));
				}
				AppLog.Instance.Error("Ketranet GetSatelliteParams failed to hub {0}", satellite.SerialNumber);
				status = LinkStateCodes.N4StatusCode.UNAUTHORIZED;
				throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(satellite, "N4 KC was fine, but GetSatelliteParams failed!"));
			}
			try
			{
				CommandResult result = await GetHubSessionAsync(discovered);
				CloudHub.ControllerEntry entry = new CloudHub.ControllerEntry(remoteController, localController, result, LinkStateCodes.N4StatusCode.SUCCESS);
				// An existing entry for the same satellite is disposed before the new pair
				// replaces it, so only one live pair per satellite remains in Entries.
				Entries.AddOrUpdate(satellite, entry, (SatelliteCloud sa, CloudHub.ControllerEntry sb) =>
				{
					sb.Dispose();
					return entry;
				});
			}
			catch (Exception ex2)
			{
				// A cloud fault keeps its own status code and is wrapped as a
				// ProvisioningException; any other error maps to COMM_FAILURE. Both controllers
				// are disconnected before the exception is rethrown to the outer handler.
				if (ex2 is CloudFaultException)
				{
					status = (ex2 as CloudFaultException).StatusCode;
					ex2 = new ProvisioningException(new DongleCommunicationError<SatelliteCloud>(satellite, ex2.Message));
				}
				else
				{
					status = LinkStateCodes.N4StatusCode.COMM_FAILURE;
				}
				localController.Disconnect();
				remoteController.Disconnect();
				throw ex2;
			}
		}
		catch (Exception ex3)
		{
			AppLog.Instance.Error("Exception in AddController when connecting to {0}: {1}", satellite.SerialNumber, ex3.Message);
			// Kept so the finally block can add the placeholder and, if the caller asked, rethrow.
			ex = ex3;
		}
		finally
		{
			if (ex != null)
			{
				// The placeholder carries the last status set on the failing path.
				AddFakeController(satellite, status);
				if (throwOnError)
				{
					throw ex;
				}
			}
		}
	}

	/// <summary>
	/// Opens a session on the hub; with no hub the result is null, and the entry is then built with
	/// a null session result.
	/// </summary>
	protected override async Task<CommandResult> GetHubSessionAsync(DiscoveredSatelliteCloud request)
	{
		CommandResult result;
		if (Hub != null)
		{
			result = await Hub.OpenSessionAsync(request, default(CancellationToken), true);
		}
		else
		{
			result = null;
		}
		return result;
	}
}
