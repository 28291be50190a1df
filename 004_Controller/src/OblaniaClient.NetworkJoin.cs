using Oblania.Controller.Response;
using Oblania.Generated;
using System;
using System.Linq;
using System.Threading.Tasks;

public partial class OblaniaClient
{
	public async Task<GenericHandler> ResetAddressTable(int bytesBeingApplied)
	{
		var eraseResult = EraseAddressTable();
		await eraseResult.Task;
		// A failed erase returns at once, so no route refresh or value write follows it.
		if (eraseResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
		{
			Diagnostics2.Logger.Log("Erase address table returned status " + eraseResult.Status);
			return eraseResult;
		}
		var forceResult = await GetValueAsync();
		await forceResult.Task;
		// A failed force request is only logged, not returned early; the value write below still
		// runs and the caller sees this status.
		if (forceResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
		{
			Diagnostics2.Logger.Log("Warn - ForceMTORR returned status " + forceResult.Status);
		}
		// Zero means no size was given, so 12 is written; any other value is cast to a byte, so
		// counts above 255 wrap.
		if (bytesBeingApplied == 0)
		{
			var defaultRequest = GetValue(new DeviceAddress(0, 0), 30, 12);
			await defaultRequest.Task;
		}
		else
		{
			var valueRequest = GetValue(new DeviceAddress(0, 0), 30, (byte)bytesBeingApplied);
			await valueRequest.Task;
		}
		// The status of the value write is never checked; only the force request's result reaches
		// the caller.
		return forceResult;
	}

	public async Task<GenericHandler> SendDelayedRequest()
	{
		var handler = new GenericHandler();
		var command = CommandFactory.CreateCommand();
		SendCommandWithRetries(command, handler, 12);
		// The delay runs before the handler is awaited, so this method never completes sooner than
		// LongTimeoutMs2, even when the reply arrives early.
		await Task.Delay(LongTimeoutMs2);
		var response = await handler;
		return response;
	}

	public async Task<StatusPassthroughHandler> JoinDeviceToNetworkAsync(DeviceAddress device, NetworkParameters networkParameters, ushort firstValue, ushort secondValue, ushort thirdValue, CacheType cacheType, RouteOptions routeOptions, RuleAction ruleAction, RuleSchedule ruleSchedule, bool lastFlag, bool flag)
	{
		var joinResult = JoinDeviceToNetworkInternal(device, networkParameters, firstValue, flag, secondValue, thirdValue, cacheType, routeOptions, ruleAction, ruleSchedule, lastFlag);

		// The join result is returned only after a fixed one-second pause, even when it has
		// already failed.
		await Task.Delay(1000);

		return joinResult;
	}

	public async Task<DeviceDiscovery> EnsureNetworkJoinedAsync(NetworkParameters networkParameters, byte mode, ushort mask, CacheType cacheType, RouteOptions routeOptions, RuleAction ruleAction, RuleSchedule ruleSchedule, int timeout, bool skipScan)
	{
		var profiles = GetProfiles();
		await profiles.Task;
		// A rejoin happens when reading the profiles fails or when the node address, channel or
		// PAN id differs from the expected values.
		if (profiles.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success
			|| !Enumerable.SequenceEqual(profiles.NodeAddress.Bytes, networkParameters.NodeAddress.Bytes)
			|| profiles.Channel != networkParameters.Channel
			|| profiles.PanId != networkParameters.PanId)
		{
			var joinResult = JoinDeviceToNetwork(new DeviceAddress { LongAddress = 0 }, networkParameters, 0, false, 0, 0, null, null, null, null, false);
			await joinResult.Task;
			if (joinResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
			{
				var failedDiscovery = new DeviceDiscovery();
				failedDiscovery.SignalComplete(joinResult.Status);
				return failedDiscovery;
			}
			// After a successful rejoin, the method waits LongTimeoutMs before scanning.
			await Task.Delay(LongTimeoutMs);
		}

		if (skipScan)
		{
			var emptyDiscovery = new DeviceDiscovery(timeout, null);
			emptyDiscovery.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
			return emptyDiscovery;
		}

		var discovery = await ScanAsync(mode, mask, cacheType, routeOptions, ruleAction, ruleSchedule, timeout, null, 0);

		return discovery;
	}

	public async Task<DeviceDiscovery> DisablePermitJoinAndScan(byte mode, ushort mask, CacheType cacheType, RouteOptions routeOptions, RuleAction ruleAction, RuleSchedule ruleSchedule, int timeout, Action<DeviceAddress> onDeviceFound, int maxDevices, bool skipScan)
	{
		var permitJoin = SetPermitJoinInternal(new DeviceAddress { LongAddress = 0 }, false, false, 0, null, null, null, null);
		await permitJoin;
		if (permitJoin.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
		{
			var failedDiscovery = new DeviceDiscovery(timeout, null);
			failedDiscovery.SignalComplete(permitJoin.Status);
			return failedDiscovery;
		}
		// The skip check comes after permit-join is turned off, so that step runs even when no
		// scan follows.
		if (skipScan)
		{
			var emptyDiscovery = new DeviceDiscovery(timeout, null);
			emptyDiscovery.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
			return emptyDiscovery;
		}
		await Task.Delay(LongTimeoutMs);
		var scanResult = await Scan(mode, mask, cacheType, routeOptions, ruleAction, ruleSchedule, timeout, onDeviceFound, maxDevices);
		return (DeviceDiscovery)scanResult;
	}
}
