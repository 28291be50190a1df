/*
 * Fills in a PAN's stored data from flat string dictionaries in a fixed order. It first sets and
 * saves the network's own settings and creates template scene states. Then, for each device, it
 * writes a lamp with its firmware, emitter and ZigBee network interface, plus randomly generated
 * usage records. After that come the groups with their device members, the scenes with their
 * states, and last the master groups that nest earlier groups by name. Entity writes pass
 * CancellationToken.None, while usage data, group saves and template creation take the caller's
 * token, so a cancelled token can stop the run partway with earlier writes kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;

namespace com.oblania.API.Implementation
{
    internal partial class PAN : BaseObject<PANEntity>, IPAN
    {
        /// <summary>
        /// Every key read below uses the dictionary indexer, so a missing key throws
        /// KeyNotFoundException. Malformed numbers or GUIDs throw from int.Parse, Convert or the
        /// Guid constructor, and any write already done stays stored.
        /// </summary>
        public async Task CreateMissingDataAsync(
            Dictionary<string, string> networkValues,
            IEnumerable<Dictionary<string, string>> deviceValues,
            Dictionary<Tuple<string, Guid, int>, HashSet<Guid>> groupValues,
            Dictionary<Tuple<string, Guid, int>, HashSet<Dictionary<string, string>>> sceneValues,
            IEnumerable<Tuple<Tuple<string, int>, IEnumerable<string>>> masterGroups,
            CancellationToken token)
        {
            var repo = ObjectRepository.GetInstance(this.PANId);
            this.NumberOfSubchannels = int.Parse(networkValues["numberOfSubchannels"]);
            this.Identifier = int.Parse(networkValues["networkAddress"]);
            this.NetworkKey = networkValues["networkKey"];
            this.TrustCenter = networkValues["trustCenter"];
            this.ExtendedIdentifier = networkValues["panId"];

            // The network settings are saved before anything else is built, and with
            // CancellationToken.None this save can't be cancelled.
            await this.SaveAsync(CancellationToken.None);

            // This runs before the scene loop, whose states look up a scene state named "default".
            await this.CreateTemplateSceneStates(this.PANId, token);

            // Each device value becomes four linked entities: a device, then a network interface,
            // an emitter and a firmware entity, each holding the device id as its parent.
            foreach(var deviceValue in deviceValues)
            {
                var item = deviceValue["deviceId"];
                var dName = deviceValue["name"];
                // Model and type are fixed, so every device created here is stored as an
                // oblaniaLamp regardless of the input.
                var dModel = "oblaniaLamp";
                var dType = "Device";
                var dSN = deviceValue["serialNumber"];
                var dmacaddress = deviceValue["zigbeeMacAddress"];
                var dFirmware = deviceValue["firmwareVersion"];
                var d = new DeviceEntity()
                {
                    Id = new Guid(item),
                    PANId = this.PANId,
                    Type = dType,
                    IsProvisioned = true,
                    ModelName = dModel,
                    Name = dName,
                    ParentNetworkInterfaceId = Guid.Empty,
                    SerialNumber = dSN
                };
                var n = new NetworkInterfaceEntity
                {
                    Id = Guid.NewGuid(),
                    PANId = this.PANId,
                    Type = "ZigBeeNetworkInterface",
                    ParentDeviceId = d.Id,
                    ZigBeeMACAddress = Convert.ToUInt64(dmacaddress)
                };
                var e = new EmitterEntity()
                {
                    Id = new Guid(deviceValue["emitterId"]),
                    PANId = this.PANId,
                    Type = "oblaniaEmitter",
                    ParentLampId = d.Id,
                    Subchannel = 0
                };
                var f = new FirmwareEntity()
                {
                    Id = Guid.NewGuid(),
                    PANId = this.PANId,
                    Type = "LampFirmware",
                    Version = dFirmware,
                    ParentDeviceId = d.Id
                };
                var dR = new FirmwareRepository((ServiceBase)this._syncService);
                var firmware = com.oblania.API.Implementation.Entities.ObjectFactory.CreateObject<Firmware>(f, dR);

                // The children are written first (firmware, then emitter, then network interface),
                // and the device that they reference is written last.
                await dR.UpdateItemAsync(firmware, CancellationToken.None);
                var eR = new EmitterRepository((ServiceBase)this._syncService);
                var emitter = com.oblania.API.Implementation.Entities.ObjectFactory.CreateObject<Emitter>(e, eR);

                await eR.UpdateItemAsync(emitter, CancellationToken.None);
                var nR = new NetworkInterfaceRepository((ServiceBase)this._syncService);
                var nW = com.oblania.API.Implementation.Entities.ObjectFactory.CreateObject<NetworkInterface>(n, nR);

                await nR.UpdateItemAsync(nW, CancellationToken.None);
                var dd = new DeviceRepository((ServiceBase)this._syncService);
                var dW = com.oblania.API.Implementation.Entities.ObjectFactory.CreateObject<Device>(d, dd) as ILamp;

                await dd.UpdateItemAsync(dW as Device, CancellationToken.None);

                Random r = new Random();
                var dateOfUsageData = this.GetDatesForUsageData();
                foreach(var date in dateOfUsageData)
                {
                    // Run time falls in [180, 540): NextDouble 0.5 gives 0.5*12+6 = 12, then *30 =
                    // 360.
                    var runTime = r.NextDouble() * 12.0 + 6.0;
                    runTime *= 30.0;
                    var uD = new DeviceUsageDataEntity()
                    {
                        DeviceId = d.Id,
                        PANId = d.PANId,
                        StartDate = date,
                        EndDate = date,
                        RunTime = runTime,
                        EnergyConsumption = runTime * (r.NextDouble() * 0.5 + 0.5) * 0.017,
                        CircadianRunTime = runTime * (r.NextDouble() * 0.5 + 0.5),
                        Type = "DeviceUsageData"
                    };

                    var uR = new DeviceUsageDataRepository((ServiceBase)dd);
                    var dUsage = new DeviceUsageData(uD, uR);

                    // Unlike the entity writes, each usage record is saved with the caller's
                    // token.
                    await dUsage.SaveAsync(token);
                }
            }

            foreach (var item in groupValues.Keys)
            {
                // A group's name, id and address come from the key tuple; the HashSet in each
                // value holds the ids of the devices that are its members.
                var gE = new GroupEntity()
                {
                    Address = item.Item3,
                    Name = item.Item1,
                    Id = item.Item2,
                    PANId = this.PANId,
                    Type = typeof(Group).Name
                };
                var g = new Group(gE, new GroupRepository((ServiceBase)this._syncService));

                await g.SaveAsync(token);

                // Members come from the value's HashSet, so no device id repeats within one group.
                foreach (var memberId in groupValues[item])
                {
                    // As with child groups below, an id that names no stored device is skipped.
                    var member = repo.GetItem<Device>(memberId);
                    if (member != null)
                    {
                        await g.AddGroupAsync(member);
                    }
                }
            }

            // For a scene, the key tuple gives the name (Item1), the id (Item2) and the content id
            // (Item3); the HashSet value holds one dictionary per scene state.
            foreach(var item in sceneValues.Keys)
            {
                var scene = new SceneEntity()
                {
                    Id = item.Item2,
                    PANId = this.PANId,
                    Type = "Scene",
                    Name = item.Item1,
                    ContentId = item.Item3
                };
                var sceneR = new SceneRepository((ServiceBase)this._syncService);
                var sceneW = com.oblania.API.Implementation.Entities.ObjectFactory.CreateObject<Scene>(scene, sceneR);

                await sceneR.UpdateItemAsync(sceneW, CancellationToken.None);

                foreach(var stateValues in sceneValues[item])
                {
                    // Each state targets the GUID in "targetId" and links to the scene through
                    // scene.Id.
                    var state = new SceneStateEntity()
                    {
                        Id = Guid.NewGuid(),
                        PANId = this.PANId,
                        Type = "SceneState",
                        SceneId = scene.Id,
                        ControlTargetId = new Guid(stateValues["targetId"]),
                        IsTemplate = false,
                        Brightness = Convert.ToUInt16(stateValues["brightness"]),
                        ColorMode = SceneStateColorModes.HSV.ToString(),
                        PowerOn = stateValues["powerState"] == "ON",
                        Vibrancy = Convert.ToUInt16(stateValues["vibrancy"]),
                        xChromaticity = Convert.ToDouble(stateValues["xChromaticity"]),
                        yChromaticity = Convert.ToDouble(stateValues["yChromaticity"]),
                        FadeRate = Convert.ToInt32(stateValues["transitionTime"]),
                        TemplateSceneStateId = repo.GetItems<SceneState>(
                            arg => arg.Name == "default"
                        ).First().Id
                    };
                    var stateW = new SceneStateRepository((ServiceBase)this._syncService);
                    var state2 = com.oblania.API.Implementation.Entities.ObjectFactory.CreateObject<SceneState>(state, stateW);

                    await stateW.UpdateItemAsync(state2, CancellationToken.None);
                }
            }

            // Each master group gets a new id from the name and address in Item1, while Item2
            // lists child groups by name.
            foreach(var item in masterGroups)
            {
                var groupName = item.Item1.Item1;
                var address = item.Item1.Item2;
                var gE = new GroupEntity()
                {
                    Address = address,
                    Name = groupName,
                    Id = Guid.NewGuid(),
                    PANId = this.PANId,
                    Type = typeof(Group).Name
                };
                var g = new Group(gE, new GroupRepository((ServiceBase)this._syncService));

                // This loop runs after the groupValues groups are saved, and each master group is
                // saved before the next one's children are looked up.
                await g.SaveAsync(token);

                foreach(var childGroupName in item.Item2)
                {
                    // Lookup is by name only: with duplicate names, FirstOrDefault takes the first
                    // match, and a name with no match is skipped without error.
                    var childGroup = ObjectRepository.GetInstance(this.PANId).GetItems<Group>(c => 
		    c.Name == childGroupName).FirstOrDefault();
                    if (childGroup != null)
                    {
                        await g.AddGroupAsync(childGroup);
                    }
                }
            }
        }
    }
}
