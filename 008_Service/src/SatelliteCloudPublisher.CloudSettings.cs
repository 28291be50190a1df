/*
 * Pushes settings from a SatelliteCloud model to its hub through publishContext connections and
 * binds hubs to an MQTT broker. PublishData publishes the primary network and device, then clears
 * published state when the 1_16_1 check holds, and wraps every failure in CloudSyncException.
 * SetTelnetState and SetNetworkInterfaceParameters send command requests through a Live controller
 * taken from publishContext. SetNetworkInterfaceParameters closes the connection when it finishes.
 * ConnectToMqttBrokerAsync opens every hub link, binds all hubs at once, then gathers the failures
 * into one ProvisioningException.
 */
using StatusCodes = EnumCodec;
using MessageInterface = ServiceInterface;
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;

using Oblania.Utils;
using Oblania.Types;
using Oblania.Data;
using Oblania.UI.Reporting;
using Oblania.Data.Entities;
using Oblania.Controller;
using Oblania.Controller.Response;

public partial class SatelliteCloudPublisher : ICloudManager
{
	/// <summary>
	/// Publish complete pseudo N4 data object model
	/// </summary>
	public async Task PublishData(SatelliteCloud model, List<Guid> deviceIds)
	{
		// The log scope covers the whole publish, including the exception wrapping below.
		using (Diagnostics2.MessageLogger.Log("PublishData: " + model.SerialNumber))
		{
			try
			{
				// First, update the configuration
				var timer = new Stopwatch();
				timer.Start();
				AppLog.Default.Trace("Begin publishing data to hub: " + model.SerialNumber);
				await PublishNetworkAsync(GetPrimaryNetwork(model), GetDeviceForCloud(model), deviceIds);
				timer.Stop();
				AppLog.Default.Trace(
					"N4 object model publish for {0} took {1:F1}s",
					model.SerialNumber,
					timer.Elapsed.TotalSeconds);

				// Clearing published state runs only when SatelliteCloudControllerAtLeast1_16_1
				// holds; otherwise publishing ends after the network step.
				if (DeviceRequirementExtensions.SatelliteCloudControllerAtLeast1_16_1(model))
				{
					await ClearPublishedAsync(model);
				}

				AppLog.Default.Trace("Finished publishing data to hub: " + model.SerialNumber);
			}
			catch (ProvisioningException e)
			{
				// A ProvisioningException is wrapped as is; any other exception becomes one whose
				// message carries the original message and stack trace.
				throw new CloudSyncException(model, e);
			}
			catch (Exception e)
			{
				throw new CloudSyncException(model, new ProvisioningException(new MessageFailure<Device>(model, "PublishData Failed: " + e.Message + "\n" + e.StackTrace, "")));
			}
		}
	}

	/// <summary>
	/// Enable or disable hub telnet access
	/// </summary>
	public async Task SetTelnetState(SatelliteCloud model, bool telnetEnabled)
	{
		try
		{
			// When SatelliteCloudControllerAtLeast1_14A is false the method returns without doing
			// anything.
			if (DeviceRequirementExtensions.SatelliteCloudControllerAtLeast1_14A(model))
			{
				var service = GetPrimaryNetwork(model);
				// The telnet values and the command byte come from the model, not the
				// telnetEnabled argument; that argument only decides whether the refresh and the
				// connection happen.
				service.TelnetEnabled = model.TelnetEnabled;
				service.TelnetUsername = model.TelnetUsername;
				service.TelnetPassword = model.TelnetPassword;
				service.TelnetPort = model.TelnetPort;
				await service.Configure();

				if (telnetEnabled)
				{
					await GetDeviceForCloud(model).Refresh();
				}

				if (telnetEnabled)
				{
					await publishContext.SetConnectionAsync(model, true, false);
				}

				var connection = publishContext.GetController(model, ReadMode.Live);
				var message = new ChannelAddress(
					DeviceExtensions.ToDeviceParams(model),
					0,
					0,
					MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_LOCAL);
				// Command 39 carries one byte from Convert.ToByte on the model flag: 1 when
				// enabled, 0 when disabled.
				var response = connection.CreateCmdRequest(
					message,
					39,
					new byte[] { Convert.ToByte(model.TelnetEnabled) });

				await response;
			}
		}
		catch (Exception e)
		{
			// Any exception, including one from Configure or the command, is rethrown as a
			// ProvisioningException.
			throw new ProvisioningException(new MessageFailure<Device>(model, "SetTelnetState Failed: " + e.Message + "\n" + e.StackTrace, ""));
		}
	}

	/// <summary>
	/// Change static/DHCP IP address of CPU, and disconnect
	/// </summary>
	public async Task SetNetworkInterfaceParameters(SatelliteCloud model, bool renew)
	{
		// With DHCP the zero addresses are sent, so all three address values are 0.
		IPAddress ip = new IPAddress(0), gate = new IPAddress(0), mask = new IPAddress(0);
		var isStatic = model.StaticIpEnabled;
		if (isStatic)
		{
			// convert strings entered to actual net objects
			ip = IPAddress.Parse(model.StaticIp);
			// Parse throws on a null or malformed string before any connection is opened.
			gate = IPAddress.Parse(model.StaticGateway);
			mask = IPAddress.Parse(model.StaticSubnetMask);
		}

		await publishContext.SetConnectionAsync(model, true, false);

		var service = publishContext.GetController(model, ReadMode.Live);

		// update network interface parameters
		var commandService = new ChannelAddress(
			DeviceExtensions.ToDeviceParams(model),
			0,
			0,
			MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_LOCAL);
		var response = service.CreateAddressResetRequest(
			commandService,
			StatusCodes.TNetworkInterfaceType.Ethernet,
			!isStatic,
			BitConverter.ToUInt32(Enumerable.Reverse(ip.GetAddressBytes()).ToArray(), 0),						// ip_address
			BitConverter.ToUInt32(Enumerable.Reverse(mask.GetAddressBytes()).ToArray(), 0),						// ip_subnet_mask
			BitConverter.ToUInt32(Enumerable.Reverse(gate.GetAddressBytes()).ToArray(), 0));					// ip_default_gateway

		await response;
		// A non-success status throws here, before the renew step and the final disconnect.
		if (response.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.SUCCESS)
		{
			throw new ProvisioningException(new DongleCommunicationError<Device>(model,
				"SetNetworkInterfaceParameters: " + response.Status.oblaniaStatus));
		}

		if (renew)
		{
			// Command 5, with an empty payload, is sent only when renew is set and the reset
			// succeeded.
			var response1 = service.CreateCmdRequest(commandService, 5, new byte[0]);
			await response1;
			if (response1.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.SUCCESS)
			{
				throw new ProvisioningException(new DongleCommunicationError<Device>(model,
					"SetGenericDiagnosticInfo renewing IP address: " + response1.Status.oblaniaStatus));
			}
		}

		// Disconnect to prevent attempts to use the connection again
		await publishContext.SetConnectionAsync(model, false, false);
	}

	public async Task ConnectToMqttBrokerAsync(IEnumerable<SatelliteCloud> cpus, bool broker_native)
	{
		// Any ServerMode other than "Production" selects the internal host. Port 8883 is used in
		// both cases.
		var broker = "mqtt.broker.example";

		if (publishContext.Settings.ServerSettings.ServerMode != "Production")
		{
			broker = "internal-mqtt.broker.example";
		}
		ushort port = 8883;

		// The hubs' links are connected first (a network interface change closes them).
		await Task.WhenAll(cpus.Select(cpu => publishContext.SetConnectionAsync(cpu, true, false)));

		// Keyed by hub, so a hub listed twice keeps only its last response.
		var telemetry = new Dictionary<SatelliteCloud, SatelliteResponse>();
		foreach (var cpu in cpus)
		{
			// The bind requests are all created before any is awaited, so they run at the same
			// time.
			telemetry[cpu] = publishContext[cpu].BindToPublisher(
				DeviceExtensions.SatelliteCloudControlTarget(cpu),
				broker_native,
				broker,
				port,
				10000,
				10000);
		}

		// Every bind request is awaited before any status is checked. A hub that HasFailedStatus
		// flags adds one error to a single ProvisioningException. If none are flagged, the method
		// returns normally.
		var sent = Task.WhenAll(telemetry.Values.Select(GetHandlerTask).ToArray());
		await sent;

		var failed = telemetry.Where(HasFailedStatus);
		var errors = failed.Select(CreateCommFailure).Cast<DeviceResult<Device>>().ToList();
		if (errors.Any()) throw new ProvisioningException(errors);
	}
}
