/*
 * Exposes async operations on a PAN: creating and updating scenes, temporaries, touchpads, cloud
 * devices, groups, rooms, bridges and virtual keypads, plus maintenance calls such as firmware
 * update, master reset, blackout, bridge matrix and phone home. Most methods build or cast an
 * entity, send it through the API object from GetApi(), and pass the returned entity to Process to
 * get the public interface type. Update methods accept only the concrete entity types produced by
 * this entity layer and throw for anything else. The wrapped PANEntity in _entity holds the shared
 * state, including the cached device list and the IX1BridgeMatrix. Device creation runs in a fixed
 * order: the device is created through the API first, and its virtual light entity is written
 * afterwards.
 */
using Oblania.API.Utilities;
using Oblania.HelperLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using com.oblania.API.Implementation.Entities;
using Oblania.API.Lights;
using Oblania.ExternalDevices;
using Oblania.VirtualDevices;
using Oblania.Abstractions;
using System.Threading;

namespace com.oblania.API.Implementation
{
    internal partial class PAN : BaseObject<PANEntity>, IPAN, IAlias, IMasterGroupMember, INotifyPropertyChanged, IIdentifiable
    {
        #region Scenes
        /// <summary>
        /// LoadSceneTimes runs before the scene is built. Without a master group the scene comes
        /// from CreateSceneCommon; with one, CreateSceneWithGroups builds it and can fill Children
        /// and Items through the ref arguments. The scene that gets sent, processed and returned is
        /// the result of GetAdjustedScene, not the raw entity.
        /// </summary>
        public async Task<IScene> CreateSceneAsync(string name, IGroup masterGroup, byte[] EnableGroups, byte[] DisableGroups, CancellationToken token = default(CancellationToken))
        {
            List<MasterGroupSceneEntity> Children = null;
            List<LogicalGroupSceneEntity> Items = null;
            LoadSceneTimes();
            // The cast to SceneEntity binds only to the CreateSceneWithGroups branch, because
            // CreateSceneCommon already returns a SceneEntity.
            var scene = masterGroup == null ? CreateSceneCommon(name, null) : CreateSceneWithGroups(name, masterGroup, ref Children, ref Items) as SceneEntity;

            // One extended entry is added when at least one array is given. A missing array leaves
            // its field null, not an empty string.
            if (null != EnableGroups || null != DisableGroups)
            {
                string enee = null;
                if (EnableGroups != null)
                    enee = BitConverter.ToString(EnableGroups).Replace("-", "");
                string enede = null;
                if (DisableGroups != null)
                    enede = BitConverter.ToString(DisableGroups).Replace("-", "");
                var grp = new SceneExtendedEntity
                {
                    SceneId = scene.Id,
                    EnableGroups = enee,
                    DisableGroups = enede
                };
                scene.ExtendedProperties.Add(grp);
            }
            // The API receives the adjusted scene, and Process wraps that same adjusted object, so
            // the returned IScene matches what was stored.
            var adjustedScene = GetAdjustedScene(scene);
            await GetApi().AdvancedAddSceneAsync(adjustedScene, null, null, null, token).ConfigureAwait(false);
            return Process(adjustedScene) as IScene;
        }

        /// <summary>
        /// Builds an inactive scene with a new Guid tied to this PAN. A null masterGroup sets
        /// MasterGroupId to Guid.Empty.
        /// </summary>
        private SceneEntity CreateSceneCommon(string name, IGroup masterGroup)
        {
            var sce = new SceneEntity
            {
                Active = false,
                Id = Guid.NewGuid(),
                MasterGroupId = masterGroup?.MasterGroupId ?? Guid.Empty,
                Name = name,
                PANId = PANId,
                Level = 65535,
            };
            return sce;
        }

        /// <summary>
        /// The check rejects a null scene and any ISceneBase that is not a SceneEntity with
        /// InvalidOperationException, before any API call. Accepted scenes are adjusted the same
        /// way as in CreateSceneAsync.
        /// </summary>
        public async Task UpdateSceneAsync(ISceneBase scene, CancellationToken token = default(CancellationToken))
        {
            var panScene = scene as SceneEntity;
            if (panScene == null)
            {
                throw new InvalidOperationException($"The {nameof(scene)} parameter was not created in this PAN. Please check the code and use a valid object.");
            }
            var adjustedScene = GetAdjustedScene(panScene);
            await GetApi().UpdateSceneAsync(adjustedScene, null, null, null, null, token).ConfigureAwait(false);
        }

        /// <summary>
        /// CreateTemporaryCommon makes the entity, and Convert copies the supplied state into it.
        /// Only the adjusted copy is sent to the API, while the unadjusted temp is what Process
        /// wraps and returns.
        /// </summary>
        public async Task<ITemporary> CreateTemporaryAsync(string name, ITemporary state , CancellationToken token)
        {
            var temp = CreateTemporaryCommon(name) as TemporaryEntity;

            Convert(temp, state);
            var apiTemp = GetAdjustedTemporary(temp);
            await GetApi().AdvancedAddTemporaryAsync(apiTemp,null,null,null,token).ConfigureAwait(false);

            return Process(temp) as ITemporary;
        }

        /// <summary>
        /// The entity-type check works as in UpdateSceneAsync: a null state or one that is not a
        /// TemporaryEntity throws before the API is called.
        /// </summary>
        public async Task UpdateTemporaryAsync(ITemporary state, CancellationToken token)
        {
            var panTemporary = state as TemporaryEntity;
            if (panTemporary == null)
            {
                throw new InvalidOperationException($"The {nameof(state)} parameter was not created in this PAN.  Please check the code and use a valid object.");
            }
            var adjustedTemporary = GetAdjustedTemporary(panTemporary);
            await GetApi().UpdateTemporaryAsync(adjustedTemporary, token).ConfigureAwait(false);
        }

        public async Task<ITouchpad> CreateButtonAsync(string name, CancellationToken token)
        {
            // The API creates the button. Its result is cast to SceneButtonEntity before being
            // wrapped, so a result of any other type reaches Process as null.
            var createdButton = (await GetApi().AdvancedAddSceneButtonAsync(name, token).ConfigureAwait(false)) as SceneButtonEntity;
            return Process(createdButton) as ITouchpad;
        }

        public async Task<ITouchpad> CreateAliasAsync(string name, string serial, int logical, CancellationToken token = default(CancellationToken))
        {
            // The logical number is narrowed to a byte, so 300 becomes 44. This PAN's address is
            // passed as the last argument.
            var entity = (await GetApi().AdvancedAddAliasActionAsync(name, serial, (byte)logical, 255, 0, token, _entity.Address).ConfigureAwait(false)) as AliasEntity;
            return Process(entity) as ITouchpad;
        }

        /// <summary>
        /// Creates a virtual touchpad device, then describes it with a VirtualLightEntity that has
        /// one touchpad subchannel at logical and physical 0. The serial goes into the
        /// touchpad-serial extended property, so the default "" stores an empty value. The light is
        /// written through the device returned by the API, which is why the device is created
        /// first.
        /// </summary>
        private async Task<ITouchpad> CreateVirtualTouchpadCommonAsync(string name, int logical, CancellationToken token = default(CancellationToken), string serial="")
        {
            var tp = (await GetApi().AdvancedAddVirtualDeviceAsync(name, true, (byte)logical, (byte)EDeviceType.Touchpad, token).ConfigureAwait(false)) as VirtualDeviceEntity;
            var lightEntity = new VirtualLightEntity
            {
                Balance = 0,
                Color = 16077,
                ConfigIndex = 1,
                Gain = 0,
                IconId = (short)EIconAssignments.Generic,
                Id = Guid.NewGuid(),
                PANId = PANId,
                Temperature = 256,
                VendorGroupKey = (int)EDefaultGroups.GenericDevices
            };
            var sc = new VirtualDeviceSubchannelEntity
            {
                Id = Guid.Empty,
                Logical = 0,
                Physical = 0,
                SubchannelType = (byte)EDeviceType.Touchpad,
            };
            lightEntity.VirtualSubchannels.Add(sc);
            lightEntity.DeviceType = (byte)EDeviceType.Touchpad;
            lightEntity.RoomId = Guid.Empty;
            lightEntity.Fixture = false;
            lightEntity.Status = (int)EDeviceStatus.Active;
            lightEntity.NominalPowerConsumption = 5;
            lightEntity.ExtendedProperties.Add(new ExtendedPropertyEntity
            {
                Name = ExtendedPropertyEntity.NameTouchpadSerial,
                Value = serial
            });
            // The same API entity is processed twice: once as ILight to write the light data, and
            // once as ITouchpad for the return value.
            var light = Process(tp) as ILight;
            await (light.WriteAsync(lightEntity, token).ConfigureAwait(false));
            return Process(tp as VirtualDeviceEntity) as ITouchpad;
        }

        /// <summary>
        /// The device is created at the PAN controller's address, while each subchannel is written
        /// using the device serial. Subchannel i gets logical i and physical i, except on
        /// ZigBee-type channels where the physical index is 257 + i; with three subchannels, that
        /// gives 257, 258 and 259. A numSubchannels of zero or less leaves an empty subchannel
        /// list.
        /// </summary>
        public async Task<ICloudDevice> CreateSatelliteCloudDeviceAsync(string name, string serial, int logical, int channel, int numSubchannels, CancellationToken token = default(CancellationToken))
        {
            var api = GetApi();
            var entity = await api.AdvancedAddSatelliteCloudDeviceAsync(name, serial, (byte)logical, false, initialDimmingLevel:0, track:true, token: token, hex: PANEntity.GetAddress(api.Controller)).ConfigureAwait(false);
            var device = Process(entity) as ICloudDevice;
            var list = new List<IDeviceSubchannel>();
            for (int i = 0; i < numSubchannels; ++i)
            {
                int phys = i;
                // Masking with 254 clears the lowest bit of the channel before the comparison. Two
                // channel values that differ only in that bit therefore take the same path.
                if (((ushort)channel & 254) == (ushort)EVirtualLightChannel.ExternalZigBee)
                {
                    phys = 257 + i;
                }
                // Each subchannel is written and processed one after another, and the list
                // replaces SubchannelsInternal only after the loop finishes.
                list.Add(Process(await api.WriteUpdateDeviceInfoAsync(new SatelliteCloudDeviceSubchannelEntity { ParentDeviceId = device.DeviceId, Logical = (byte)i, Physical = (short)phys, SubchannelType = (byte)EDeviceType.LampDimmable }, hex: serial, token: token).ConfigureAwait(false)));
            }
            device.SubchannelsInternal = list;
            return device;
        }

        private ISatelliteCloudDevice SatelliteCloudDevice
        {
            get
            {
        // Searches the repository instance for Guid.Empty and returns the first
        // SatelliteCloudDevice whose PANId matches this PAN, or null when there is none.
        var objRepo = ObjectRepository.GetInstance(Guid.Empty);
                return
                    objRepo.GetItems<SatelliteCloudDevice>(dev => dev.PANId == PANId)?.FirstOrDefault();
            }
        }
        #endregion


        public async Task<IEnumerable<IDevice>> GetDevicesAsync(bool forceSearch, CancellationToken token)
        {
            var api = GetApi();
            // Every device returned by the API is wrapped through Process before the cache is
            // rebuilt.
            var list = (await api.AdvancedGetDevicesAsync(token).ConfigureAwait(false)).Select<DeviceEntity, IDevice>(dev => Process(dev)).ToList();
            // The cached list is created on first use, so Clear below never runs on null.
            _entity.DevicesInternal = _entity.DevicesInternal ?? new List<DeviceEntity>();
            // Entries are replaced on each call, so DevicesInternal holds the latest listing only.
            _entity.DevicesInternal.Clear();
            // Each wrapped device must derive from BaseObject<DeviceEntity>; otherwise the cast
            // throws InvalidCastException partway through refilling the cache.
            list.ForEach(entity => _entity.DevicesInternal.Add(((BaseObject<DeviceEntity>)entity)._entity));
            return list;
        }

        public async Task DiscoverDevicesAsync(IEnumerable<IDevice> devices, CancellationToken token)
        {
            // This method, HomekitDiscoverDevicesAsync and XVisionDevicesAsync all run the same
            // DiscoverDeviceCommon with only the token.
            await DiscoverDeviceCommon(token).ConfigureAwait(false);
        }

        public async Task HomekitDiscoverDevicesAsync(IEnumerable<IDevice> devices, CancellationToken token = default(CancellationToken))
        {
            await DiscoverDeviceCommon(token).ConfigureAwait(false);
        }

        public async Task XVisionDevicesAsync(bool isProvisioning, IEnumerable<IDevice> devices, CancellationToken token = default(CancellationToken))
        {
            await DiscoverDeviceCommon(token).ConfigureAwait(false);
        }

        public async Task DeleteGroupAsync(IGroup groupToDelete, CancellationToken token)
        {
            // The group is cast to LogicalGroupEntity, so any other IGroup reaches the API as
            // null.
            await GetApi().AdvancedDeleteGroupAsync(groupToDelete as LogicalGroupEntity, token).ConfigureAwait(false);
        }
        public async Task<IGroup> CreateLogicalGroupAsync(string name, IGroup parentGroup, CancellationToken token)
        {
            // This overload passes group id 0 to the shared creation path.
            return await CreateLogicalGroupCommonAsync(name, 0, parentGroup, token).ConfigureAwait(false);
        }
        public async Task<IGroup> CreateLogicalGroupAsync(string name, int groupId, IGroup parentGroup, CancellationToken token=default(CancellationToken))
        {
            return await CreateLogicalGroupCommonAsync(name, groupId, parentGroup, token).ConfigureAwait(false);
        }
        public async Task<IRoom> CreateRoomAsync(string name, CancellationToken token)
        {
            return await GetApi().AdvancedAddRoomAsync(name, token);
        }
        public async Task<IMasterGroup> CreateMasterGroupAsync(string name, CancellationToken token)
        {
            return await GetApi().AdvancedAddMasterGroupAsync(name, token);
        }

        public async Task<IBridge> AddBridgeAsync(string ip, int port, string user, string password, int integrationId, CancellationToken token)
        {
            // The integration id is narrowed to a byte and sent first. The API takes the port
            // after the credentials, so the argument order differs from this method's signature.
            var device = await GetApi().AdvancedAddBridgeAsync((byte)integrationId, ip, user, password, port, token);
            return device as IBridge;
        }
        public async Task DeleteBridgeAsync(IBridge hub, CancellationToken token)
        {
            // The hub is cast to DaliBridgeEntity, so any other IBridge implementation reaches the
            // API as null.
            await GetApi().AdvancedDeleteBridgeAsync(hub as DaliBridgeEntity, token).ConfigureAwait(false);
        }
        /// <summary>
        /// Creates the Virtual Keypad.
        /// </summary>
        /// <typeparam name="TKeyPad">One of "IX1", "IX3", "IX5", "RKP" or "IXOLA". Designate the type of keypad.</typeparam>
        /// <param name="hubGuid">Only for reference purposes.</param>
        /// <param name="integrationId">Choose 0 - 31.</param>
        /// <param name="virtualKpLogical">For IXOLA and RKP, choose #0-11. For iX1, 3 and 5; choose #0-3.</param>
        /// <param name="enableMb">Enable MovementBridge and TemperatureSensor features for iXOLA keypad.</param>
        /// <param name="parentIntegrationId">If subordinate of Bridge, designate the integrationId of the Bridge; otherwise zero.</param>
        /// <param name="token"></param>
        public async Task<IVirtualKeyPad> CreateVirtualKeyPadAsync<TKeyPad>(Guid hubGuid, int integrationId, int virtualKpLogical, bool enableMb, int parentIntegrationId, CancellationToken token)
        {
            // TKeyPad is matched by exact type against five keypad classes. Each match checks the
            // logical range, appends its suffix to "Virtual " and picks a KPType, and any other
            // type throws ArgumentException. IX1, IX3 and IX5 accept 0–3, while RKP and IXOLA
            // accept 0–11.
            string kpName = "Virtual ", name;
            KPType selType;
            // The value is 1 when enableMb is set and 0 otherwise. It becomes the second byte of
            // the keypad descriptor sent on creation.
            byte mbProperties = (byte)(enableMb ? 1 : 0);
            if (typeof(TKeyPad) == typeof(KS1IX1))
            {
                if (virtualKpLogical < 0 || virtualKpLogical > 3) throw new ArgumentException("IX1: Maximum Logicals supported is 4", "virtualKpLogical");
                kpName += "IX1";
                name = kpName;
                selType = KPType.IX1;
            }
            else if (typeof(TKeyPad) == typeof(KS1IX3))
            {
                if (virtualKpLogical < 0 || virtualKpLogical > 3) throw new ArgumentException("IX3: Maximum Logicals supported is 4", "virtualKpLogical");
                kpName += "IX3";
                name = kpName;
                selType = KPType.IX3;
            }
            else if (typeof(TKeyPad) == typeof(KS1IX5))
            {
                if (virtualKpLogical < 0 || virtualKpLogical > 3) throw new ArgumentException("IX5: Maximum Logicals supported is 4", "virtualKpLogical");
                kpName += "IX5";
                name = kpName;
                selType = KPType.IX5;
            }
            else if (typeof(TKeyPad) == typeof(KS1RKP))
            {
                if (virtualKpLogical < 0 || virtualKpLogical > 11) throw new ArgumentException("RKP: Maximum Logicals supported is 14", "virtualKpLogical");
                kpName += "RKP";
                name = kpName;
                selType = KPType.RKP;
            }
            else if (typeof(TKeyPad) == typeof(KS1IXOLA))
            {
                if (virtualKpLogical < 0 || virtualKpLogical > 11) throw new ArgumentException("IXOLA: Maximum Logicals supported is 12", "virtualKpLogical");
                // enableMb changes only the name for IXOLA, giving "Virtual IXOLA+MB" instead of
                // "Virtual IXOLA". The other types ignore it except for the byte above.
                if (enableMb) kpName += "IXOLA+MB";
                else kpName += "IXOLA";
                name = kpName;
                selType = KPType.IXOLA;
            }
            else throw new ArgumentException("The Type parameter should only be one of (IX1, IX3, IX5, RKP, IXOLA)", "TKeyPad");

            // The keypad is created first, with its integration ids and logical. A
            // VirtualLightEntity with one keypad subchannel is then written at the PAN
            // controller's address.
            var newKp = await GetApi().AdvancedAddVirtualKeypadAsync(name, new byte[] { selType.GetKeypadByte(false), mbProperties }, true, true, token, (byte)integrationId, (byte)parentIntegrationId, virtualKpLogical);
            var panAddress = PANEntity.GetAddress(GetApi().Controller);
            var newLight = new VirtualLightEntity
            {
                Balance = 0,
                Color = 16077,
                ConfigIndex = 0,
                Gain = 0,
                IconId = selType.GetKeypadIconId(),
                DeviceType = (byte)EDeviceType.Keypad,
                Fixture = false,
                Id = Guid.NewGuid(),
                NominalPowerConsumption = 0,
                PANId = PANId,
                RoomId = Guid.Empty,
                Status = (int)EDeviceStatus.Active,
                Temperature = TemperatureConstants.TempMin,
                VendorGroupKey = selType.GetVendorKey()
            };
            newLight.VirtualSubchannels.Add(new VirtualDeviceSubchannelEntity
            {
                Id = Guid.NewGuid(),
                Logical = 0,
                Physical = 0,
                SubchannelType = (byte)EDeviceType.Keypad
            });
            newLight.ExtendedProperties.Add(new ExtendedPropertyEntity { Name = "KSC_KeypadNumber", Value = "0" });
            // The type property stores the enum name, for example "IXOLA", next to a fixed keypad
            // number of "0".
            newLight.ExtendedProperties.Add(new ExtendedPropertyEntity { Name = "KSC_KeypadType", Value = selType.ToString() });
            var addedLight = await GetApi().WriteAdvancedUpdateDeviceInfoAsync(newLight, address: panAddress, token: token);
            if (typeof(TKeyPad) == typeof(KS1IXOLA) && enableMb) //If Type=IXOLA & enableMb=true; then add extended properties for Mb & Temp
            {
                // The IXOLA extension needs the DeviceId of the light written above, so it can be
                // built only after that write returns. Its VirtualMbAddress is the Address of the
                // object returned by the new keypad's UsableIdentifiersAsync, read as an IDevice.
                var ixolaExtAdd = new VirtualDeviceIXOLAExtensionEntity
                {
                    Id = Guid.NewGuid(),
                    IsMovementBridgeEnabled = true,
                    IsTemperatureSensorEnabled = true,
                    MovementBridgeMaster = 1,
                    ParentDeviceId = addedLight.DeviceId,
                    PANId = PANId,
                    VirtualMbAddress = (await newKp.UsableIdentifiersAsync(token).ConfigureAwait(false) as IDevice).Address,
                };
                addedLight.VirtualDevice.IXOLAExtension = ixolaExtAdd;
                await GetApi().WriteVirtualDeviceIxolaExtensionAsync((VirtualDeviceEntity)addedLight.VirtualDevice, token: token);
            }
            // The returned object wraps the keypad entity, not the light entity written for it.
            return Process(newKp) as IVirtualKeyPad;
        }

        public async Task RefreshGroupMembershipAsync(CancellationToken token = default(CancellationToken))
        {
            // Fetches the master group for this PAN's MasterGroupId and reloads it. The result is
            // cast to MasterGroupEntity before ReloadAsync is called.
            await (await GetApi().GetMasterGroupAsync(_entity.MasterGroupId, token).ConfigureAwait(false) as MasterGroupEntity).ReloadAsync(token);
        }

        public async Task UpdatePanAdvertisementAsync(IEnumerable<IAlias> itemsToUpdate, CancellationToken token)
        {
            // After the entries are added, the PAN group is fetched again and triggered. The
            // null-conditional skips the trigger when that group is not a LocalPanGroup.
            await GetApi().AdvancedAddPanGroupEntriesAsync(PANId, itemsToUpdate, token).ConfigureAwait(false);
            (await GetApi().GetPanGroupAsync(token).ConfigureAwait(false) as Topology.LocalPanGroup)?.Trigger();
        }

        public async Task UpdateFirmwareAsync(bool force, CancellationToken token)
        {
            await GetApi().AdvancedUpdateFirmwareAsync(PANId, force, token).ConfigureAwait(false);
        }

        public async Task SendMasterResetAsync(CancellationToken token)
        {
            await GetApi().AdvancedSendMasterResetAsync(token).ConfigureAwait(false);
        }

        public async Task UpdateTouchpadTimeAsync(CancellationToken token)
        {
            await GetApi().AdvancedRefreshTouchpadTimeOnDevicesAsync(token).ConfigureAwait(false);
        }

        public async Task RefreshGroupTopologyAsync(CancellationToken token)
        {
            // Reloads the group object returned by GetGroupAsync for this PAN.
            var grp = await GetGroupAsync(token).ConfigureAwait(false);
            await grp.ReloadAsync(token);
        }

        public async Task ShutLocalPANOffAsync(CancellationToken token)
        {
            await this.GetApi().WriteBlackoutControllerAsync(false, false, true, token).ConfigureAwait(false);
        }

        #region BridgeMatrix

        public async Task SetIntelliStackPositionAsync(CancellationToken token)
        {
            await GetApi().WriteIntelliStackPositionAsync(1, token).ConfigureAwait(false);
        }

        public async Task RefreshGameDocSettingsAsync(CancellationToken token)
        {
            await GetApi().WriteRefreshGameDocSettingsAsync(token).ConfigureAwait(false);
        }

        /// <summary>
        /// This method is used to retrieve the current values of the two properties of 
        /// the <see cref="IX1BridgeMatrix"/> object returned, if it exists.
        /// </summary>
        /// <param name="token"> A cancellation token to cancel the operation </param>
        /// <returns> An <see cref="IX1BridgeMatrix"/> object if one exists and a null value otherwise. </returns>
        public async Task<IX1BridgeMatrix> GetBridgeMatrixAsync(CancellationToken token)
        {
            ExLog.Print(EDebugCounters.PanFunc, EFunctionCounters.GetBridgeMatrix);

            // The matrix cached on the entity is used first, and the repository is searched by
            // this PAN's Id only when that cache is empty.
            var bridgeMatrix = ((PANEntity)_entity)?.IX1BridgeMatrix;
            if (bridgeMatrix == null)
            {
                ObjectRepository repo = ObjectRepository.GetInstance();
                bridgeMatrix = repo.GetItems<IX1BridgeMatrix>(item => item.PANId == _entity.Id).FirstOrDefault();
            }

            if (bridgeMatrix != null) //the instance of IX1BridgeMatrix exists in repo...but may not be populated by the data...if so....
            {
                // An MCConfig of 0x04 with AuxConfig 0, or both values at 0, counts as not yet
                // filled in and triggers a read from the API. For example, MCConfig 0x04 with
                // AuxConfig 0x02 is returned as it is. A freshly read matrix is returned but not
                // stored back on _entity.
                if ((bridgeMatrix.MCConfig == 0x04 && bridgeMatrix.AuxConfig == 0) || (bridgeMatrix.MCConfig == 0 && bridgeMatrix.AuxConfig == 0))
                {
                    bridgeMatrix = await this.GetApi().GetBridgeMatrixAsync(token).ConfigureAwait(false);
                }
            }

            return bridgeMatrix;
        }

        /// <summary>
        /// This method is used to delete the existing instance of <see cref="IX1BridgeMatrix"/> object, if it exists.
        /// </summary>
        /// <param name="token"></param>
        /// <returns> This method returns no data. </returns>
        public async Task DeleteBridgeMatrixAsync(CancellationToken token)
        {
            // Each virtual device's first two bridge-matrix capability values are moved into the
            // entity's ushort array, narrowed to 16 bits. The device-level property is then
            // cleared and the entity written. This expects every device to be IBridgeMatrixCapable
            // with a uint[] of at least two entries. The devices are rewritten before the API
            // deletes the matrix.
            var virtualDevices = PanGroup?.VirtualDevices;
            foreach (var tuple in virtualDevices)
            {
                IBridgeMatrixCapable bmx = tuple.Item1.Device as IBridgeMatrixCapable;
                uint[] capabilities = bmx.BridgeMatrixCapabilities as uint[];
                bmx.BridgeMatrixCapabilities = null;
                ((VirtualDeviceEntity)tuple.Item1).BridgeMatrixCapabilities = new ushort[2] { (ushort)capabilities[0], (ushort)capabilities[1] };
                await tuple.Item1.WriteAsync(token: token);

            }
            await this.GetApi().DeleteBridgeMatrix(token).ConfigureAwait(false);
            // Store returns the repository's instance, which replaces _entity. The cached matrix
            // is therefore cleared on that stored instance.
            this._entity = ObjectRepository.GetInstance().Store(this._entity);
            ((PANEntity)_entity).IX1BridgeMatrix = null;
        }
        #endregion

        #region Phone Home
        /// <summary>
        /// This property is used to enable or disable Phone Home on the local HUB
        /// </summary>
        public bool DiscoveryMode
        {
            get
            {
                return _entity.DiscoveryMode;
            }
            set
            {
                // Setting this changes only the local entity value. EnablePhoneHomeAsync is what
                // sends an enable flag to the API.
                _entity.DiscoveryMode = value;
            }
        }
        public async Task EnablePhoneHomeAsync(bool enabled, CancellationToken token)
        {
            await GetApi().DiscoveryEnableAsync(enabled, token).ConfigureAwait(false);
        }
        public async Task UpdatePhoneHomeInfoAsync(CancellationToken token)
        {
            // Sends this PAN's current Name and Description from the entity to the API.
            await GetApi().AdvancedUpdatePhoneHomeInfoAsync(_entity.Name, _entity.Description, token).ConfigureAwait(false);
        }
        #endregion
    }
}
