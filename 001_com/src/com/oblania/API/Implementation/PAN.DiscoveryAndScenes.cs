/*
 * Turns hub discovery data into local networks, devices, channels, groups and scenes, and creates
 * or deletes scenes, REST API actions, scene-state templates and time-temperature template scenes.
 * Each scene or action gets a per-call service built from the sync service's server URL,
 * credentials and hub capabilities. DiscoverUninitializedAsync walks one flat, ordered list of
 * key/value pairs in which a network key is followed by its device and channel entries.
 * ImportDiscoveryAsync instead takes data already split into network, device, group and scene
 * dictionaries. Lookups rely on the PAN being enumerable over its child items through OfType, and
 * the remaining methods send raw commands and return the hub's reply as a string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Implementation.source;
using com.oblania.API.Service.Sync;

using Newtonsoft.Json;

namespace com.oblania.API.Implementation
{
    internal partial class PAN
    {
		#region Override

		/// <summary>
		/// Returns every scene state of the PAN after folding the discovery pairs into it; JSON
		/// that fails to deserialize yields an empty list instead of an exception.
		/// </summary>
		public async Task<List<ISceneState>> DiscoverUninitializedAsync(string json, CancellationToken token = default(CancellationToken))
		{
		    List<KeyValuePair<string, string>> list;
		    try
		    {
                list = JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(json);
            }
		    catch (Exception)
		    {
                return new List<ISceneState>();
		    }
            
		    // All device and advanced-device keys in the input are evicted from the in-memory
		    // device cache and from sync data before any network is rebuilt, so the rebuilt
		    // devices start without the old cached values.
		    var deletedDevices = list.Where(x => x.Key.StartsWith(ObjectEntityHelpers.DevicePrefix)
                                                 || x.Key.StartsWith(ObjectEntityHelpers.AdvDevicePrefix)).ToArray();
            _syncService.InMemoryCacheFor(typeof(Device)).ClearCache(deletedDevices);
            await _syncService.ClearDataAsync(deletedDevices, token).IgnoreContext();

			// OfType is a deferred query, so each FirstOrDefault below re-enumerates the PAN's
			// current children.
			var networks = this.OfType<Network>();

            var unchangedCount = 0;
            foreach (var n in list)
			{
				var key = n.Key;
				var value = n.Value;

                if (!key.StartsWith(ObjectEntityHelpers.NetworkPrefix))
                {
                    continue;
                }

			    // The key suffix is one-based: a suffix of 2 gives networkIndex 1. A non-numeric
			    // suffix makes Convert.ToInt32 throw FormatException.
			    var networkIndex = Convert.ToInt32(key.Substring(ObjectEntityHelpers.NetworkPrefix.Length)) - 1;

			    // check if this network exists
			    var network = networks.FirstOrDefault(x => x.NetworkIndex == networkIndex);
			    // A missing network is created, stored, and given the network entry's own value as
			    // its first metadata.
			    if (network == null)
			    {
			        network = new Network(new NetworkEntity
			        {
			            Id = Guid.NewGuid(),
			            NetworkIndex = networkIndex,
			        }, _syncService);

                    await network.AddAsync(token).IgnoreContext();

			        await network.AddOrUpdateMetaDataAsync(value, token).IgnoreContext();
			    }

			    // get the next response
			    var networkSection = list.Next(n);
			    // With no entry after the network key, this network is skipped and the outer loop
			    // moves to the next pair.
			    if (networkSection == null)
			    {
			        continue;
			    }

                var networkUnchanged = await network.AddOrUpdateMetaDataAsync(networkSection.Value, token);
			    // A false result from the metadata update clears this network's cached devices and
			    // sync data.
			    if (!networkUnchanged)
			    {
                    _syncService.InMemoryCacheFor(typeof(Device)).ClearCache(network);
                    await _syncService.ClearDataAsync(network, token);
                }

                // get the rest
			    while (networkSection != null)
			    {
                    token.ThrowIfCancellationRequested();

                    var command = networkSection.Key;

					// A "DISC Attempted" key closes this network's block; the entry after it is
					// fetched, but the break leaves the loop before it is examined.
					if (command.StartsWith("DISC Attempted"))
                    {
                        networkSection = list.Next(networkSection);
                        break;
                    }
                    
					if (command.StartsWith(ObjectEntityHelpers.DevicePrefix))
				    {
				        // Parts split on '-': for parts [prefix, "12", "3"], deviceId is 12 and
				        // channelId is 2; with only two parts, channelId stays 0. A missing second
				        // part throws IndexOutOfRangeException.
				        var splitName = command.Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
				        var channelId = 0;
				        if (splitName.Length >= 3)
				        {
				            channelId = Convert.ToInt32(splitName[2]) - 1;
				        }
                        var deviceId = Convert.ToInt32(splitName[1]);

				        var device = network.SingleOrDefault(x => x.DeviceId == deviceId);
				        if (device == null)
				        {
				            device = network.CreateDevice(channelId, deviceId);
                            // The new device's AddAsync is started and not awaited, so the loop
                            // goes on at once.
                            device.AddAsync(token, false).RunAsync();
				        }

                        // A matching metadata version skips the update and counts toward
                        // unchangedCount, which counts only devices, not channels.
                        if (device.MetaDataVersionMatches(networkSection.Value))
                        {
                            networkSection = list.Next(networkSection);

                            unchangedCount++;
                            continue;
                        }

                        device.NetworkIndex = networkIndex;

                        // The whole input list goes along as oldValues, so the device can read
                        // other pairs from the same discovery result.
                        await device.AddOrUpdateMetaDataAsync(networkSection.Value, token, oldValues: list);
				    }
			        else if (command.StartsWith(ObjectEntityHelpers.ChannelPrefix))
			        {
			            var splitName = command.Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
			            // Channel keys are one-based too: a second part of "4" selects
			            // Channels[3].
			            var channelId = Convert.ToInt32(splitName[1]) - 1;

			            var channel = network.Channels[channelId];
                        // A null channel slot raises ArgumentOutOfRangeException and ends the
                        // whole discovery.
                        if (channel == null)
			            {
			                throw new ArgumentOutOfRangeException();
			            }

                        if (channel.MetaDataVersionMatches(networkSection.Value))
                        {
                            networkSection = list.Next(networkSection);
                            continue;
                        }
                        await channel.AddOrUpdateMetaDataAsync(networkSection.Value, token, oldValues: list);
			        }

				    // The skip branches above advance on their own; this advance covers updated
				    // entries and keys with neither prefix.
				    networkSection = list.Next(networkSection);
				}

				Debug.WriteLine(unchangedCount + " Unchanged devices with new version.");

				// The outer loop stops after the first network key that has a following entry, so
				// later network keys in the list are not processed.
				break;
			}

			return this.OfType<ISceneState>().ToList();
		}

        /// <summary>
        /// Non-default scene states are deleted first, then every time-temperature group state;
        /// ToArray snapshots each set before deleting, and one SaveAllAsync persists the result.
        /// </summary>
        public async Task RemoveScenesAndSceneStates(CancellationToken token = default(CancellationToken))
        {
            foreach (var state in this.OfType<ISceneState>().Where(x => !x.IsDefault).ToArray())
            {
                await state.DeleteAsync(token);
            }

            var ttSceneStates = this.OfType<SceneStateTTGroup>();

            foreach (var state in ttSceneStates.ToArray())
            {
                // Delete Scene/State

                await state.DeleteAsync(token);
            }

            await this.SaveAllAsync(token).IgnoreContext();
        }

        /// <summary>
        /// Each device dictionary picks its network by the one-based NetworkNumberKey, creating the
        /// network if it is missing. networkValues is applied whenever the current network changes.
        /// </summary>
        public async Task ImportDiscoveryAsync(Dictionary<string, string> networkValues, IEnumerable<Dictionary<string, string>> deviceValues, 
            Dictionary<Tuple<string, Guid, int>, HashSet<Guid>> groupValues, Dictionary<Tuple<string, Guid, int>, HashSet<Dictionary<string, string>>> sceneValues, 
            IEnumerable<Tuple<Tuple<string, int>, IEnumerable<string>>> masterGroups, CancellationToken token = default(CancellationToken))
        {
            var network = this.OfType<Network>().SingleOrDefault();

            // add the devices

            if (deviceValues != null)
            {
                foreach (var d in deviceValues)
                {
                    var networkIndex = Convert.ToInt32(d[source.Network.NetworkNumberKey]) - 1;

                    if (network == null || networkIndex != network.NetworkIndex)
                    {
                        network = this.OfType<Network>().FirstOrDefault(x => x.NetworkIndex == networkIndex);
                        if (network == null)
                        {
                            network = new Network(new NetworkEntity
                            {
                                Id = Guid.NewGuid(),
                                NetworkIndex = networkIndex,
                            }, _syncService);

                            await network.AddAsync(token).IgnoreContext();
                        }

                        await network.UpdateAsync(networkValues, token).IgnoreContext();
                    }

                    // find a free device id
                    var nextDeviceId = 0;
                    // nextDeviceId ends one past the highest existing DeviceId: for ids 3, 7, 5 it
                    // goes 0→4→8 and stays 8. An empty network leaves 0.
                    foreach (var existing in network)
                    {
                        if (existing.DeviceId < nextDeviceId)
                        {
                            continue;
                        }

                        nextDeviceId = existing.DeviceId + 1;
                    }

                    var tempDeviceId = Convert.ToInt32(d["deviceId"]);
                    // A nonzero requested id is kept only when no device in the network already
                    // has it; otherwise the computed free id is used.
                    if (tempDeviceId != 0)
                    {
                        // see if this overlaps with others
                        var overlaps = network.Any(x => x.DeviceId == tempDeviceId);

                        if (!overlaps)
                        {
                            nextDeviceId = tempDeviceId;
                        }
                    }

                    d["deviceId"] = nextDeviceId.ToString();

                    var channelIndex = Convert.ToInt32(d["channel"]);

                    // When deviceClassName (with a default from tltxtsnygx(13193)) equals the
                    // string from tltxtsnygx(13123), the channel is shifted down by one and
                    // written back: "3" becomes 2.
                    var isXLI = d.Get("deviceClassName", tlqtfpqax.txnylycvqc.tltxtsnygx(13193)) == tlqtfpqax.txnylycvqc.tltxtsnygx(13123);
                    if (isXLI)
                    {
                        channelIndex--;
                        d["channel"] = channelIndex.ToString();
                    }

                    // create a new device
                    var device = network.CreateDevice(channelIndex, nextDeviceId);
                    // The device is created with the chosen id before the dictionary is rewritten,
                    // so "deviceId" goes back to the requested value and "id" carries the assigned
                    // one.
                    var entity = (DeviceEntity) device.Entity;

                    // fix device id
                    d["deviceId"] = tempDeviceId.ToString();
                    d.Set("id", nextDeviceId.ToString());

                    // After this update, the discovery code is the network's code when the
                    // requested id was kept, or a new code from the entity when the id had to
                    // change.
                    await device.UpdateAsync(d, token, false).IgnoreContext();

                    // DiscoveryCode.  Do at the end, when new devices are added
                    device.DiscoveryCode = nextDeviceId == tempDeviceId
                        ? network.DiscoveryCode
                        : (ulong) await entity.GetNextDiscoveryCodeTask(_syncService, token).IgnoreContext();

                    // xli controllerID and itemIndex
                    if (isXLI)
                    {
                        // The cast goes through object to reach DiscoveredXLIDevice; both XLI
                        // values are parsed as UInt16, so values above 65535 throw
                        // OverflowException.
                        var xliDevice = (DiscoveredXLIDevice)((object)device);

                        xliDevice.XLIDeviceControllerID = Convert.ToUInt16(d["XLIDeviceControllerID"]);
                        xliDevice.XLIDeviceItemIndex = Convert.ToUInt16(d["XLIDeviceItemIndex"]);

                        xliDevice.SaveEntity(token);
                    }

                    // Cost and watts
                    device.RoughCost = Convert.ToInt32(d["cost"]);
                    // Cost and rated watts are parsed as int from "cost" and "ratedW"; a missing
                    // key throws KeyNotFoundException.
                    device.RoughWattage = Convert.ToInt32(d["ratedW"]);

                    device.SaveEntityData(token);

                    // if the master group is not there create it.
                    var newNetworkIndex = Convert.ToInt32(d[source.Network.NetworkNumberKey]) - 1;
                    // With no master group for this network, an entry with a fixed name, a new
                    // Guid and logId 0 holding this device is added to groupValues. Groups are
                    // only created after this loop, so each such device adds its own entry.
                    var dGroup = this.OfType<IGroup>().FirstOrDefault(g => g.NetworkIndex == newNetworkIndex && g.IsMaster);
                    if (dGroup == null)
                    {
                        groupValues.Add(new Tuple<string, Guid, int>(tlqtfpqax.txnylycvqc.tltxtsnygx(13261), Guid.NewGuid(), 0), new HashSet<Guid> { device.Id });
                    }
                }

                // Saves and syncs the network of the last device processed, before groups and
                // scenes are built on it.
                network.SaveEntityData(token);

                await network.SyncAsync(token).IgnoreContext();

                // add the Groups
                var groups = groupValues.Select(x => new Tuple<int, string, string, bool, bool, HashSet<Guid>>(
                    (int) ObjectEntityHelpers.ParseItemType(x.Key.Item1),
                    x.Key.Item1,
                    source.Network.DefaultNetworkIndex == network.NetworkIndex
                        ? null
                        : String.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13194), network.NetworkIndex + 1),
                    false, false,
                    x.Value
                    ));

                // groups is a deferred projection of groupValues: Item1 is the item type parsed
                // from the name, Item2 the name, and Item3 a description. Item3 is null on the
                // default network, else formatted with the one-based network index. groups.Count()
                // re-runs the projection on each log line.
                var groupsFinished = 0;
                foreach (var g in groups)
                {
                    token.ThrowIfCancellationRequested();

                    var groupValueDict = new Dictionary<string, string>
                    {
                        { source.CommonScene.NameKey, g.Item2 }
                    };

                    // Blank descriptions are left out, so groups on the default network carry only
                    // a name.
                    if (!string.IsNullOrWhiteSpace(g.Item3))
                    {
                        groupValueDict.Add(source.CommonScene.DescriptionKey, g.Item3);
                    }

                    // Only the group item is created here; membership is not set in this loop.
                    await network.CreateItem(groupValueDict, g.Item1, token);

                    Debug.WriteLine("FINISHED GROUP " + ++groupsFinished + " of " + groups.Count());
                    // also need to add them to the group. This happens after the devices for the group are populated.
                }

                // Only on network index 0, three raw commands are sent with i = 0, 1, 2, and their
                // replies are only logged.
                if (network.NetworkIndex == 0)
                {
                    for (var i = 0; i < 3; i++)
                    {
                        var response = await this.SendRawCommandAsync(string.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13022), i), tlqtfpqax.txnylycvqc.tltxtsnygx(13395), token: token);
                        Debug.WriteLine("SceneResponse.   " + response);
                    }
                }

                // The scene refresh runs after groups exist, so the master group lookup below can
                // find the created master.
                await network.RefreshAsync("GetScenes", token).IgnoreContext();

                // filter out the ones that have wall stations in it since none of the pans do that.
                var commonScenes = sceneValues.Where(x => x.Value.All(y => Convert.ToUInt16(y[source.Scene.AddressKey]) < 100 || network.OfType<Device>().Any(z => z.LocalBrightnessAddress == Convert.ToUInt16(y[source.Scene.AddressKey]))));

                var masterGroup = this.OfType<IGroup>().FirstOrDefault(g => g.NetworkIndex == network.NetworkIndex && g.IsMaster);

                // commonScenes keeps a scene only if every member address is below 100 or equals
                // some device's LocalBrightnessAddress. An address of 150 passes only if a device
                // has LocalBrightnessAddress 150; a non-numeric address throws during enumeration.
                foreach (var s in commonScenes)
                {
                    var tempGroupValues = s.Key.Item1;
                    var oldGroupId = s.Key.Item2;
                    var logId = s.Key.Item3;

                    // Picks the first group entry whose name starts with the scene's name and
                    // whose logId matches. Without a match, the default KeyValuePair gives a null
                    // Value and no members are added.
                    var abc = groupValues.FirstOrDefault(f =>
                        f.Key.Item1.StartsWith(tempGroupValues) && f.Key.Item3 == logId).Value;

                    // Every imported scene gets ID.MASTER_GROUP_ID as its content id, not a fresh
                    // one from Utility.
                    var newScene = await this.CreateSceneCommon(tempGroupValues, masterGroup, ID.MASTER_GROUP_ID, token);

                    if (abc != null)
                    {
                        foreach (var deviceID in abc)
                        {
                            // First throws InvalidOperationException if a member Guid is not a
                            // device in this network.
                            var device = network.OfType<Device>().First(d => d.Id == deviceID);

                            await newScene.AddMemberAsync(device, tlqtfpqax.txnylycvqc.tltxtsnygx(13266), true, true, token);
                        }
                    }

                    // The network is saved after each scene, so scenes imported before a failure
                    // stay stored.
                    await network.SaveAllAsync(token).IgnoreContext();
                }
            }
            else
            {
                // With no device list, only groups are created, named from the key's first item.
                // The Guid's string is never blank, so a description is always added.
                var groupsFinished = 0;
                foreach (var g in groupValues)
                {
                    token.ThrowIfCancellationRequested();

                    var groupValueDict = new Dictionary<string, string>
                    {
                        { source.CommonScene.NameKey, g.Key.Item1 }
                    };

                    if (String.IsNullOrWhiteSpace(g.Key.Item2.ToString()) == false)
                    {
                        groupValueDict.Add(source.CommonScene.DescriptionKey, g.Key.Item2.ToString());
                    }

                    await network.CreateItem(groupValueDict, (int)ObjectEntityHelpers.ParseItemType((string)g.Key.Item1), token);

                    Debug.WriteLine("FINISHED GROUP " + ++groupsFinished + " of " + groupValues.Count);
                    // also need to add them to the group. This happens after the devices for the group are populated.
                }
            }

			return;
		}

		#endregion
		#region Scenes and actions

		/// <summary>
		/// Takes the next free scene content id for this PAN from Utility, then builds the scene
		/// through the shared path.
		/// </summary>
		public async Task<IScene> CreateSceneAsync(string scene, IGroup masterGroup, CancellationToken token)
		{
			return await CreateSceneCommon(scene, masterGroup, Utility.GetNextSceneContentId(PANId), token);
		}

		public async Task<IScene> CreateSceneAsync(string scene, IGroup masterGroup, ushort contentID, CancellationToken token)
		{
			// The ushort content id is widened to int unchanged, so callers can pin an exact id.
			return await CreateSceneCommon(scene, masterGroup, (int)contentID, token);
		}

		/// <summary>
		/// A new SceneService is built for each call; the entity comes from the two-argument
		/// overload, gets the content id and a fixed type string, and is stored before it is
		/// returned.
		/// </summary>
		private async Task<IScene> CreateSceneCommon(string scene, IGroup masterGroup, int contentID, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			var service = new SceneService(_syncService.ServerUrl, PANId, _syncService.UserCredentials, _syncService.HubCapabilities);

			var entity = CreateSceneCommon(scene, masterGroup);
			entity.ContentId = contentID;
			entity.Type = mgucsenckh.tltxtsnygx(13607);

			var newScene = new Scene(entity, service);
			await newScene.AddAsync(token);

			return newScene;
		}

		public async Task<IRESTAPIAction> CreateRESTAPIActionAsync(string name, CancellationToken token)
		{
			// The action is stored through its own APIActionService with a new Guid and the PAN's
			// Guid as owner.
			var service = new APIActionService(_syncService.ServerUrl, PANId, _syncService.UserCredentials, _syncService.HubCapabilities);

			var entity = new APIActionEntity
			{
				Id = Guid.NewGuid(),
				PANId = PANGuid,
				Type = mgucsenckh.tltxtsnygx(13629),
				Name = name
			};

			var action = new RESTAPIAction(entity, service);
			await action.AddAsync(token);

			return action;
		}

		public async Task DeleteAPIActionAsync(IAPIAction action, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// Actions that are not APIAction instances are ignored without an error; otherwise the
			// delete is followed by saving the whole PAN.
			var apiAction = action as APIAction;
			if (apiAction == null)
			{
				return;
			}

			await apiAction.DeleteAsync(token);
			await SaveAllAsync(token);
		}

		public async Task<ISceneTTGroup> CreateTTSceneAsync(string name, IGroup masterGroup, byte[] EnableGroups, byte[] DisableGroups, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// The enabled and disabled group bytes are copied into new lists; a null array makes
			// the List constructor throw ArgumentNullException.
			var service = new SceneService(_syncService.ServerUrl, PANId, _syncService.UserCredentials, _syncService.HubCapabilities);

			var entity = CreateSceneCommon(name, masterGroup);
			entity.Type = mgucsenckh.tltxtsnygx(13619);

			var ttScene = new SceneTTGroup(entity, service);
			ttScene.EnabledGroups = new List<byte>(EnableGroups);
			ttScene.DisabledGroups = new List<byte>(DisableGroups);

			await ttScene.AddAsync(token);

			return ttScene;
		}

		public async Task DeleteSceneAsync(IScene scene, CancellationToken token)
		{
			// The delete is followed by a save of the whole PAN, so the removal is persisted in
			// the same call.
			token.ThrowIfCancellationRequested();

			await (scene as Scene).DeleteAsync(token);
			await SaveAllAsync(token);
		}

		public async Task<ISceneState> CreateSceneStateTemplateAsync(string name, ISceneState state, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			var sceneState = state as SceneState;
			// The clone is turned into a standalone custom template: cleared links to its
			// template, scene and control target keep it off any live scene.
			var template = await sceneState.CloneAsync(token, null);

			template.Name = name;
			template.IsTemplate = true;
			template.IsCustom = true;
			template.TemplateSceneStateId = Guid.Empty;
			template.SceneId = Guid.Empty;
			template.ControlTargetId = Guid.Empty;

			// A clone with no content borrows the content of the source state's template.
			if (template.Content == null)
			{
				template.Content = state.Template.Content;
			}

			await template.AddAsync(token);

			return template;
		}

		public async Task DeleteSceneStateTemplateAsync(ISceneState state, CancellationToken token)
		{
			// Only custom states may be deleted here; built-in ones raise
			// InvalidOperationException before any service is created.
			if (!state.IsCustom)
			{
				throw new InvalidOperationException();
			}

			// Requires _syncService to be a SyncService; any other implementation raises
			// InvalidCastException.
			var service = new SceneStateService((SyncService)_syncService);
			await service.DeleteItemAsync(state as SceneState, token);
		}

		private static IDevice GetDevice(ISceneStateItem s)
		{
			// Throws InvalidCastException for items that are not device items.
			return ((ISceneStateDeviceItem)s).Device;
		}

		private static bool IsNotNull(IDevice d)
		{
			return d != null;
		}

		#endregion
		#region Advanced

		/// <summary>
		/// For each of the four time-temperature types not already present, a scene is reused or
		/// created, named, and given a template state in the first non-master group. After all
		/// types, a one-second pause precedes a rights sync.
		/// </summary>
		private async Task CreateTemplateSceneStates(Guid PANId, CancellationToken token)
		{
			// The scene list is fixed at entry, but TTType is read each time Contains runs, so a
			// scene retyped in this loop counts on later checks.
			var existingTTTypes = this.OfType<ISceneTTGroup>().ToList().Select(x => x.TTType);
			var newTTTypes = new List<byte> { (byte)TTSceneType.Wake, (byte)TTSceneType.Sleep, (byte)TTSceneType.Solar, (byte)TTSceneType.EasyMorn };

			foreach (var ttType in newTTTypes)
			{
				if (existingTTTypes.Contains(ttType))
				{
					continue;
				}

				// A scene of type None is reused if present. A reused or newly created scene is
				// given the current TTType.
				var testScene = (SceneTTGroup)this.OfType<ISceneTTGroup>().FirstOrDefault(x => x.TTType == (byte)TTSceneType.None);

				if (testScene == null)
				{
					testScene = new SceneTTGroup(new SceneEntity
					{
						Id = Guid.NewGuid(),
						PANId = PANId,
						ControlTargetId = CustomControlTarget.TheGroup.Id,
						MasterScene = false,
						Name = CSxluvftfuOhqNvucmqSvwqoPpb.tltxtsnygx(13716),
					}, _syncService);
					await testScene.AddAsync(token);
				}

				// A reused scene of type None is retyped here, so the next pass through the loop
				// no longer finds it as free.
				testScene.TTType = ttType;

				switch (ttType)
				{
					case (byte)TTSceneType.Wake:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12364);
						break;
					case (byte)TTSceneType.Sleep:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12366);
						break;
					case (byte)TTSceneType.Solar:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12360);
						break;
					case (byte)TTSceneType.EasyMorn:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12362);
						break;
				}

				// crate TTStates as well

				var ttInUseStates = this.OfType<ISceneTTGroup>().Where(_ => _.TTType == 2 || _.TTType == 4 || _.TTType == 6).Select(p => p.Id).ToList();

				// Only when no scene was picked above, this second pick skips None scenes whose
				// SceneId is among the ids of scenes with TTType 2, 4 or 6.
				testScene = testScene ?? (SceneTTGroup)this.OfType<ISceneTTGroup>().FirstOrDefault(x => x.TTType == (byte)TTSceneType.None && ttInUseStates.Contains(x.SceneId) == false);

				if (testScene == null)
				{
					testScene = new SceneTTGroup(new SceneEntity
					{
						Id = Guid.NewGuid(),
						PANId = PANId,
						ControlTargetId = CustomControlTarget.TheGroup.Id,
						MasterScene = false,
						Name = CSxluvftfuOhqNvucmqSvwqoPpb.tltxtsnygx(13716),
					}, _syncService);
					await testScene.AddAsync(token);

					testScene.TTType = ttType;
				}

				switch (ttType)
				{
					case (byte)TTSceneType.Wake:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12364);
						break;
					case (byte)TTSceneType.Sleep:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12366);
						break;
					case (byte)TTSceneType.Solar:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12360);
						break;
					case (byte)TTSceneType.EasyMorn:
						testScene.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12362);
						break;
				}

				// The state is attached to the first non-master group; a PAN with only master
				// groups throws before any state is created.
				var grp = this.OfType<Group>().FirstOrDefault(_ => _.IsMaster == false);

				if (grp == null)
				{
					throw new Exception("Cannot Create Template Scene State without a valid group");
				}

				var item = new GroupItem();
				// The member add completes before the state is created.
				await grp.AddMemberAsync(item, tlqtfpqax.txnylycvqc.tltxtsnygx(13264), true, true, token);

				// The state points at itself as template and at the scene by Id. SceneContentId is
				// TTType + 1, so TTType 2 gives 3.
				var newTTState = new SceneStateTTGroup(PANId, item as IIdentifiable, token);

				newTTState.TTType = testScene.TTType;
				newTTState.TemplateSceneStateId = newTTState.Id;
				newTTState.SceneType = SceneType.TimeTemperature;
				newTTState.ControlTargetId = grp.Id;
				newTTState.SceneId = testScene.Id;
				newTTState.UseTypeID = 9;
				newTTState.SceneContentId = (int)testScene.TTType + 1;
				switch (ttType)
				{
					case (byte)TTSceneType.Wake:
						newTTState.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12364);
						newTTState.AppearanceMode = SceneStateAppearanceMode.Wakeup;
						break;
					case (byte)TTSceneType.Sleep:
						newTTState.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12366);
						newTTState.AppearanceMode = SceneStateAppearanceMode.Sleep;
						break;
					case (byte)TTSceneType.Solar:
						newTTState.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12360);
						newTTState.AppearanceMode = SceneStateAppearanceMode.Solar;
						break;
					case (byte)TTSceneType.EasyMorn:
						newTTState.Name = CommandLocalizer.GetForLocale().txnylycvqc.tltxtsnygx(12362);
						newTTState.AppearanceMode = SceneStateAppearanceMode.EasyMorning;
						break;
				}


				// AddAsync is started without awaiting; a failure is only logged, and the entity
				// data is saved right away.
				newTTState.AddAsync(token).LogOnError();
				newTTState.SaveEntityData(token);

				var i = 0;
				// Writes ContentId = TTType + 1 and saves until the scene reports that value, at
				// most 31 writes: i runs 0 to 30, then 31 breaks.
				while ((testScene as CommonScene).ContentId != (int)testScene.TTType + 1)
				{
					if (i > 30)
					{
						break;
					}

					(testScene as CommonScene).ContentId = (int)(testScene.TTType + 1);
					testScene.SaveEntityData(token);
					i++;
				}
			}
			// The rights sync starts without awaiting, and First throws if the PAN has no network.
			await Task.Delay(1000, token).IgnoreContext();

			(this.OfType<Network>().First() as Network).RightsSyncTask().LogOnError();

			return;
		}

		#endregion
		#region Usage statistics and Download action

		/// <summary>
		/// Returns the first day of each month from six months back through the current month: in
		/// March, month 3 − 6 = −3 wraps to September of the previous year. Because the first of
		/// the current month is never after today, the list always has seven dates.
		/// </summary>
		private IEnumerable<DateTime> GetDatesForUsageData()
		{
			var currentDate = DateTime.Now;
			var compareDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day);

			var getMonth = currentDate.Month - 6;
			var getYear = currentDate.Year;
			if (getMonth <= 0)
			{
				getMonth += 12;
				getYear--;
			}

			var compareMonth = new DateTime(getYear, getMonth, 1);

			var retValList = new List<DateTime>();
			while (compareMonth <= compareDate)
			{
				retValList.Add(compareMonth);
				compareMonth = compareMonth.AddMonths(1);
			}

			return retValList;
		}

		#endregion
		#region INTERNAL

		public async Task PushKeypadsInternalAsync(IEnumerable<VirtualKeypadInfo> keypads)
        {
            // Commands go to the relay token when it is a string, else to the default address.
            var target = this._relayToken as string ?? this.DefaultAddress;

            var tempKeypads = keypads.ToArray();
            for (var index = 0; index < tempKeypads.Length; index++)
            {
                var virtualKeypadInfo = tempKeypads[index];

                // Each keypad is sent as its Base64 string, and the reply is not used.
                var response = await this.SendRawCommandAsync(target, string.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13559), string.Join(string.Empty, virtualKeypadInfo.Base64EncodeNonUnicodeString())));
                
                // Polls every 10 ms until no queued dispatch carries this keypad's PUID, so
                // keypads go out one at a time; this wait has no timeout or cancellation.
                while (this._dispatchQueue.Any(x => x.Item1 == virtualKeypadInfo.PUID))
                {
                    await Task.Delay(10);
                }
            }
        }
        #endregion

        #region New Methods to enumerate the scenes and follwup commands.
        /// <summary>
        /// This function will enumerate every scene that is in the system.
        /// </summary>
        /// <param name="logical">This input is the primary key of the keypad that will be utilized to target.</param>
        /// <param name="buttonNum">This input refers to the number you want to lookup. For this function it is the particular button that you want to see.</param>
        /// <param name="longPress">A flag to determine if button is a short press (off) or longpress (on).</param>
        public async Task<string> GetButtonSceneAsync(int logical, int buttonNum, bool longPress = false, CancellationToken token = default(CancellationToken))
        {
            string command;
            if (longPress == false)
            {
                command = tlqtfpqax.txnylycvqc.tltxtsnygx(13480);
            }
            else
            {
                command = tlqtfpqax.txnylycvqc.tltxtsnygx(13480);
            }
            // The logical id and button number are formatted as strings into the command
            // arguments, and the hub's raw reply is returned.
            return await this.SendRawCommandAsync(command, string.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13034), logical.ToString(), buttonNum.ToString()), token: token);
        }

        public async Task<string> GetLogicalInfoAsync(int logical, CancellationToken token = default(CancellationToken))
        {
            // Returns the hub's raw reply for the given logical id as a string.
            return await this.SendRawCommandAsync(tlqtfpqax.txnylycvqc.tltxtsnygx(13154), string.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13056), logical.ToString()), token: token);
        }
        /// <summary>
        /// This function will be deprecated
        /// </summary>
        public async Task<string> GetChannelAsync(int logical, bool isLinear = false, int channel = 0, int subchannel = 0, CancellationToken token = default(CancellationToken))
        {
            // The linear form sends only the logical id and channel; the other form also sends the
            // subchannel.
            if (isLinear == true)
            {
                return await this.SendRawCommandAsync(tlqtfpqax.txnylycvqc.tltxtsnygx(13426), string.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13608), logical, channel), token: token);
            }
            else
            {
                return await this.SendRawCommandAsync(tlqtfpqax.txnylycvqc.tltxtsnygx(13426), string.Format(tlqtfpqax.txnylycvqc.tltxtsnygx(13149), logical, channel, subchannel), token: token);
            }
        }
        /// <summary>
        /// This function gets the state of the device.  It is will be deprecated
        /// </summary>
        public async Task<string> GetDeviceStateAsync(int logical, CancellationToken token = default(CancellationToken))
        {
            // The logical argument is not used; the result is the PAN's last scene action state as
            // a string.
            var retVal = await this.GetLastSceneActionState(token);
            return retVal.ToString();
        }
        #endregion
    }
}
