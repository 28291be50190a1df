/*
 * Synchronizes a set of devices with a project in fixed phases and returns the problems found as
 * per-device results. RunSync puts connected devices first, drops excluded devices and those
 * without a record, then runs validation, the caller's batch, per-device updates and a state
 * commit. At several points it removes devices that already have a result, so later phases skip
 * them. Batches go through RunGroupsAsync, which groups devices by the endpoint their record maps
 * to and runs each group concurrently. ResolveConflicts and ApplyChanges save the records, build
 * one batch from the given groups and run it the same way.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

internal class DeviceSynchronizer : ISyncEngine {
	private readonly IAppServices _services;
	/// <summary>
	/// Its indexer maps a device to the DeviceEndpoint that carries its traffic, and Contains tells
	/// whether a device has a record at all.
	/// </summary>
	private readonly IRecordCollection _records;

	public DeviceSynchronizer(IAppServices services, IRecordCollection records) {
		_services = services;
		_records = records;
	}

	/// <summary>
	/// Synchronize the given devices with the project
	/// </summary>
	/// <returns>The problems found for each device</returns>
	public async Task<IEnumerable<DeviceResult<Device>>> RunSync(Project project,
																 ISet<Device> devices, BatchCoordinator batch,
																 IProgress<string> progress = null,
																 bool forceRefresh = false,
																 bool skipValidation = false,
																 bool reportChanges = false,
																 bool skipUpdates = false,
																 IEnumerable<ItemGroup> itemGroups = null
																) {
		ActivityLog log = ActivityLogProvider.Current;
		log.Log(ResourceStrings.Get(17428));

		// Connected devices go first
		var workingDevices = new List<Device>();
		// Where keeps the set's own order within each half, so for {A offline, B connected} the
		// list becomes [B, A].
		workingDevices.AddRange(devices.Where(d => d.IsConnected));
		workingDevices.AddRange(devices.Where(d => !d.IsConnected));

		var timer = new Stopwatch();
		timer.Start();

		workingDevices.RemoveAll(d => d.IsExcluded);
		var results = new List<DeviceResult<Device>>();
		// A separate copy, so pruning failed devices leaves workingDevices whole; the protocol and
		// transport handlers below still report against every working device.
		IList<Device> remainingDevices = workingDevices.ToList();

		if (progress != null) {
			progress.Report(ResourceStrings.Get(17511));
		}

		await _records.Flush(false, true, true, 2, true);

		// Devices without a record can't be synchronized
		results.AddRange(workingDevices.Where(d => !_records.Contains(d)).Select(d => new DeviceWarningResult<Device>(d, "")));
		RemoveFailedDevices(results, remainingDevices);

		using (log.BeginScope(ResourceStrings.Get(17479))) {
			if (!skipValidation) {
				// forceRefresh is passed through as the checkCapabilities flag.
				IEnumerable<DeviceResult<Device>> partialResults = await CheckDevicesAsync(project, remainingDevices, forceRefresh);
				RemoveFailedDevices(partialResults, remainingDevices);
				results.AddRange(partialResults);
			}
		}

		using (log.BeginScope(ResourceStrings.Get(17500))) {
			// Failures from this batch stay in remainingDevices until the pruning after the
			// commit, so the update phase still sees them.
			results.AddRange(await RunGroupsAsync(remainingDevices, batch, null, reportChanges));
		}

		using (log.BeginScope(ResourceStrings.Get(17492))) {
			if (!skipValidation) {
				results.AddRange(await UpdateEachDeviceAsync(project, remainingDevices));
			}
		}

		using (log.BeginScope(ResourceStrings.Get(17320))) {
			if (_services.State != null) {
				try {
					if (!skipUpdates) {
						await _services.State.CommitAsync();
						// Pruning scans every result gathered so far, so only devices without any
						// problem are refreshed, and only those that are DeviceItem instances.
						RemoveFailedDevices(results, remainingDevices);
						await _services.State.RefreshDevicesAsync(remainingDevices.OfType<DeviceItem>());
					}
				}
				catch (DeviceErrorsException e) {
					results.AddRange(e.Errors.OfType<DeviceResult<Device>>());
				}
				catch (ProtocolException e) {
					// Such a failure is charged to every DeviceItem in workingDevices, including
					// devices already pruned, so one device can end up with several results.
					results.AddRange(workingDevices.OfType<DeviceItem>().Select(d => new DeviceErrorResult<Device>((Device)d, e.Message, "", "", "", "")));
				}
				catch (TransportException e) {
					results.AddRange(workingDevices.OfType<DeviceItem>().Select(d => new DeviceErrorResult<Device>((Device)d, e.Message, "", "", "", "")));
				}
			}
		}

		string summary = "";
		// If the log text can't be read, the error is written out and an empty summary is printed
		// instead; the sync result is unaffected.
		try {
			summary = log.GetText();
		}
		catch (Exception e) {
			LogManager.Default.WriteLine(ResourceStrings.Get(17339) + e.Message);
		}
		LogManager.Default.WriteLine(summary);
		LogManager.Default.WriteLine(ResourceStrings.Get(17281), timer.Elapsed.TotalSeconds);

		return results;
	}

	/// <summary>
	/// Saves the devices' records, merges source mappings for every group into one batch and runs
	/// it non-strictly. A DeviceErrorsException from any step returns its errors instead of
	/// throwing.
	/// </summary>
	public async Task<IEnumerable<ErrorInfo>> ResolveConflicts(Dictionary<ItemGroup, ISet<ChildKey>> groups,
															   IEnumerable<Device> devices, IProgress<int> progress) {
		try {
			Device[] deviceArray = devices.ToArray();
			await _records.SaveAll(deviceArray, true);

			var batch = new BatchCoordinator();
			foreach (KeyValuePair<ItemGroup, ISet<ChildKey>> group in groups) {
				batch.MergeFrom(MappingBuilder.BuildSourceMappings(group.Key, group.Value));
			}

			return await RunGroupsAsync(deviceArray, batch, progress, false);
		}
		catch (DeviceErrorsException e) {
			return e.Errors;
		}
	}

	/// <summary>
	/// Same flow as ResolveConflicts, but the batch is built from the alternate source mappings.
	/// </summary>
	public async Task<IEnumerable<ErrorInfo>> ApplyChanges(Dictionary<ItemGroup, ISet<ChildKey>> groups,
														   IEnumerable<Device> devices, IProgress<int> progress) {
		try {
			Device[] deviceArray = devices.ToArray();
			await _records.SaveAll(deviceArray, true);

			var batch = new BatchCoordinator();
			foreach (KeyValuePair<ItemGroup, ISet<ChildKey>> group in groups) {
				batch.MergeFrom(MappingBuilder.BuildAlternateSourceMappings(group.Key, group.Value));
			}

			return await RunGroupsAsync(deviceArray, batch, progress, false);
		}
		catch (DeviceErrorsException e) {
			return e.Errors;
		}
	}

	private async Task SendRequestAsync(Project project, Device device) {
		// The device is converted to a channel message and sent through its record's endpoint. The
		// returned status is checked only after Completion finishes.
		CommandResult reply = (CommandResult)_records[device].SendRequest((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device));
		await reply.Completion;

		// Any status other than Operation_OK becomes a DeviceErrorsException carrying a single
		// failure result, which the callers unpack.
		if (reply.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Operation_OK) {
			throw new DeviceErrorsException((ErrorInfo)new DeviceFailureResult<Device>(device, ResourceStrings.Get(17384), reply.Status.ToString()));
		}
	}

	private async Task SendUpdateAsync(Project project, Device device) {
		CommandResult reply = (CommandResult)_records[device].SendUpdate((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device));
		await reply.Completion;

		if (reply.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Operation_OK) {
			throw new DeviceErrorsException((ErrorInfo)new DeviceFailureResult<Device>(device, ResourceStrings.Get(17393), reply.Status.ToString()));
		}
	}

	/// <summary>
	/// Handles each device in turn: membership refresh, update, capability check and publish. Then
	/// it runs a scene batch over all the input devices, including those that failed here.
	/// </summary>
	private async Task<IEnumerable<DeviceResult<Device>>> CheckDevicesAsync(Project project,
																			IEnumerable<Device> devices, bool checkCapabilities) {
		var results = new List<DeviceResult<Device>>();
		Device[] deviceArray = devices.ToArray();

		foreach (Device device in deviceArray) {
			// Only devices whose account info equals their root's, and that are neither hubs nor
			// gateways, get a membership refresh.
			if (((AccountInfo)device).Equals((AccountInfo)device.Root)
				&& device.DeviceType != Oblania.Controller.Controller.DeviceTypes.Hub
				&& device.DeviceType != Oblania.Controller.Controller.DeviceTypes.Gateway
				&& !device.IsExcluded) {
				try {
					await _services.Membership.RefreshAsync(device);
				}
				catch (DeviceErrorsException e) {
					// Any error count other than one aborts the whole sync. A single error is
					// recorded, and continue skips this device's remaining steps.
					if (e.Errors.Count() != 1) {
						throw new Exception(ResourceStrings.Get(17369));
					}

					ErrorInfo error = e.Errors.First();
					if (error is DeviceResult<Device>) {
						results.Add(error as DeviceResult<Device>);
					}
					continue;
				}
				catch (Exception e) {
					// Unlike the case above, a general exception is recorded and the device still
					// goes on to the update and publish steps.
					results.Add(new DeviceErrorResult<Device>(device, ResourceStrings.Get(17206) + e.Message, "", "", "", ""));
				}
			}

			if (device.IsConnected && DeviceVersionExtensions.DeviceMeetsV1_10Kind(device)) {
				try {
					await SendUpdateAsync(project, device);
				}
				catch (DeviceErrorsException e) {
					// Only the first error is kept, and the loop carries on with validation and
					// publishing.
					ErrorInfo error = e.Errors.First();
					if (error is DeviceResult<Device>) {
						results.Add(error as DeviceResult<Device>);
					}
				}
				catch (Exception e) {
					results.Add(new DeviceErrorResult<Device>(device, ResourceStrings.Get(17206) + e.Message, "", "", "", ""));
				}
			}

			// Secondary child devices are never validated. A non-null validation result is
			// recorded and skips publishing.
			if (checkCapabilities && !(device is ChildDevice && ((ChildDevice)device).Kind == DeviceKind.Secondary)) {
				DeviceResult<Device> result = await _services.Publisher.ValidateAsync(device);
				if (result != null) {
					results.Add(result);
					continue;
				}
			}

			if (!device.IsConnected) {
				continue;
			}

			try {
				await _services.Publisher.PublishAsync(project, device, null);
			}
			catch (DeviceErrorsException e) {
				if (e.Errors.Count() != 1) {
					throw new Exception(ResourceStrings.Get(17174));
				}

				ErrorInfo error = e.Errors.First();
				if (error is DeviceResult<Device>) {
					results.Add(error as DeviceResult<Device>);
				}
			}
			catch (Exception e) {
				results.Add(new DeviceErrorResult<Device>(device, ResourceStrings.Get(17206) + e.Message, "", "", "", ""));
			}
		}

		var batch = new BatchCoordinator();
		batch.MergeFrom(SceneBuilder.BuildDeviceScenes(new HashSet<Device>(deviceArray), false));
		results.AddRange(await RunGroupsAsync(deviceArray, batch, null, false));

		return results;
	}

	/// <summary>
	/// Builds one batch for all the given devices. It stays empty unless the project has a
	/// configuration id and a master device.
	/// </summary>
	private async Task<IEnumerable<DeviceResult<Device>>> UpdateEachDeviceAsync(Project project, IEnumerable<Device> devices) {
		var batch = new BatchCoordinator();
		Device[] deviceArray = devices.ToArray();

		if (!string.IsNullOrEmpty(project.ConfigurationId) && project.GetMasterDevice() != null) {
			// Time commands cover every connected device in the project, not only the devices
			// passed in.
			foreach (Device device in project.Devices.Where(d => d.IsConnected)) {
				batch.MergeFrom(DeviceCommandBuilder.BuildTimeCommands(device));
			}

			batch.MergeFrom(DeviceCommandBuilder.BuildResetCommands(project.GetMasterDevice()));

			if (DeviceVersionExtensions.ProjectCompatibilityCached(project)) {
				// true here versus false in CheckDevicesAsync; the flag's effect lies inside
				// SceneBuilder.
				batch.MergeFrom(SceneBuilder.BuildDeviceScenes(new HashSet<Device>(deviceArray), true));
			}
		}

		var results = new List<DeviceResult<Device>>();
		// An empty batch still goes through RunGroupsAsync, once per endpoint group.
		results.AddRange(await RunGroupsAsync(deviceArray, batch, null, false));

		foreach (Device device in devices) {
			// Requests go only to connected non-gateway devices that pass the version check;
			// failures become results and don't stop the loop.
			if (!device.IsConnected || !DeviceVersionExtensions.DeviceMeetsV1_10Kind(device)
				|| device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Gateway) {
				continue;
			}

			try {
				await SendRequestAsync(project, device);
			}
			catch (DeviceErrorsException e) {
				ErrorInfo error = e.Errors.First();
				if (error is DeviceResult<Device>) {
					results.Add(error as DeviceResult<Device>);
				}
			}
			catch (Exception e) {
				results.Add(new DeviceErrorResult<Device>(device, ResourceStrings.Get(17206) + e.Message, "", "", "", ""));
			}
		}

		return results;
	}

	private async Task<IEnumerable<DeviceResult<Device>>> RunGroupsAsync(IEnumerable<Device> devices, BatchCoordinator batch,
																		 IProgress<int> progress, bool strictMode = false) {
		Stopwatch stopwatch = Stopwatch.StartNew();
		IEnumerable<KeyValuePair<DeviceEndpoint, ISet<Device>>> groupPairs = GroupByEndpoint(devices);
		var groupTasks = new List<Task<IEnumerable<DeviceResult<Device>>>>();

		// Each endpoint runs its batch in parallel
		foreach (KeyValuePair<DeviceEndpoint, ISet<Device>> pair in groupPairs) {
			ISet<Device> groupDevices = pair.Value;
			// Every endpoint's batch is started before any is awaited, so groups run concurrently.
			// For A and B on E1 and C on E2, ExecuteAsync runs twice.
			Task<IEnumerable<DeviceResult<ChannelValue>>> task = batch.ExecuteAsync(pair.Key, groupDevices, progress, strictMode);
			// groupDevices is a fresh local on each iteration, so each continuation maps channel
			// results back to its own group's devices.
			groupTasks.Add(task.ContinueWith<IEnumerable<DeviceResult<Device>>>(t => DeviceProtocolHelpers.SelectMatchingDevices(t.Result, groupDevices)));
		}

		// A fault in any group's task comes out of this await, and the other groups' results are
		// lost.
		await Task.WhenAll(groupTasks);

		var results = new List<DeviceResult<Device>>();
		foreach (Task<IEnumerable<DeviceResult<Device>>> task in groupTasks) {
			results.AddRange(task.Result);
		}

		Console.WriteLine(ResourceStrings.Get(17230) + stopwatch.ElapsedMilliseconds);
		return results;
	}

	/// <summary>
	/// Devices sharing an endpoint, by the endpoint's equality, fall into one set, and repeats
	/// collapse. The returned sequence is lazy, but the dictionary is already complete.
	/// </summary>
	private IEnumerable<KeyValuePair<DeviceEndpoint, ISet<Device>>> GroupByEndpoint(IEnumerable<Device> devices) {
		var groups = new Dictionary<DeviceEndpoint, HashSet<Device>>();

		foreach (Device device in devices) {
			DeviceEndpoint endpoint = _records[device];

			if (!groups.ContainsKey(endpoint)) {
				groups.Add(endpoint, new HashSet<Device>());
			}

			groups[endpoint].Add(device);
		}

		return groups.Select(pair => new KeyValuePair<DeviceEndpoint, ISet<Device>>(pair.Key, pair.Value));
	}

	// Remove all problematic devices from a list
	private static void RemoveFailedDevices(IEnumerable<DeviceResult<Device>> results, IList<Device> devices) {
		// A device may appear in several results. Removing one that is no longer in the list has
		// no effect on the List instances passed in here.
		foreach (DeviceResult<Device> result in results) {
			Device device = result.Device;

			devices.Remove(device);

			// Members of a failed group go as well
			DeviceGroup group = device as DeviceGroup;
			if (group != null) {
				foreach (ChildDevice child in group.Children) {
					devices.Remove((Device)child);
				}
			}
		}
	}
}
