/*
 * Wraps a PAN entity record as a live API object. Most properties read and write the backing
 * entity fields directly, while collection properties query the ObjectRepository instance for this
 * PANId on every read. Observer registration creates one WebSocketNotificationHelper per observer,
 * starts it, and keeps it in a map so that removal can stop that same helper. V2 observers fall
 * back to the V1 path when the hub reports no V2 support. Scene creation, multi-put, deferral and
 * V2 observers all dereference the sync service, so it must be set by the constructor or
 * SetSyncService before any of them is used.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Utilities.TextUtility;
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using com.oblania.API.Utilities.LocationUtility;
using System.Collections;
using SQLite.Net.Attributes;
using com.oblania.API.Implementation.ViveAPI;

namespace com.oblania.API.Implementation
{
	internal partial class PAN : BaseObject<PANEntity>, IPAN, IObservableItemV2, IObservableItem, INotifyPropertyChanged, IIdentifiable
	{
		/// <summary>
		/// The `as` casts in the constructor and SetSyncService leave this null when the supplied
		/// service does not implement IPANSyncService.
		/// </summary>
		private IPANSyncService _syncService;
		/// <summary>
		/// Backs DeferObjectUpdates; the setter lets it become true only when the hub supports
		/// multi-put.
		/// </summary>
		private Boolean _deferObjectUpdates = false;

        /// <summary>
        /// One helper per V1 observer; keying by observer stops a repeated AddObserver from
        /// starting a second helper.
        /// </summary>
        private Dictionary<IItemObserver, WebSocketNotificationHelper> _observerMap = new Dictionary<IItemObserver, WebSocketNotificationHelper>();
        /// <summary>
        /// Filled only when the hub supports V2 observers; otherwise AddObserverV2 stores V2
        /// observers in _observerMap through AddObserver.
        /// </summary>
        private Dictionary<IItemObserverV2, WebSocketNotificationHelper> _observerMapV2 = new Dictionary<IItemObserverV2, WebSocketNotificationHelper>();

        /// <summary>
        /// Passes null as the entity to the base and sets no sync service.
        /// </summary>
        public PAN() : base(null)
        {

        }
		public PAN(PANEntity entity, ISyncService<PAN> syncService) : base(entity)
		{
			this._syncService = syncService as IPANSyncService;
		}

		/// <summary>
		/// Applies the same IPANSyncService cast as the constructor, so an incompatible service
		/// leaves the field null.
		/// </summary>
		public override void SetSyncService(ISyncService svc)
		{
			this._syncService = svc as IPANSyncService;
		}

		#region IPAN methods

        /// <summary>
        /// A repeated call for the same observer does nothing. The helper is stored before it is
        /// started, so RemoveObserver can find it and stop it.
        /// </summary>
        public void AddObserver(IItemObserver observer)
        {
            if (!_observerMap.ContainsKey(observer))
            {
                var watcher = new WebSocketNotificationHelper(SatelliteCloudDevice, observer);
                _observerMap[observer] = watcher;
                watcher.Start();
            }
        }

        /// <summary>
        /// Stops the helper before removing it from the map; an observer that was never added is
        /// ignored.
        /// </summary>
        public void RemoveObserver(IItemObserver observer)
        {
            if (_observerMap.ContainsKey(observer))
            {
                var watcher = _observerMap[observer];
                watcher.Stop();
                _observerMap.Remove(observer);
            }

        }

        public void AddObserverV2(IItemObserverV2 observer)
        {
            if (!_syncService.HubCapabilities.SupportsV2Observers)
            {
               AddObserver(observer);
                return;
            }

            if (!_observerMapV2.ContainsKey(observer))
            {
                // Falls back to an empty string when either the credentials or their command
                // password is null, so the helper is never given null here.
                var commandPassword = "";
                if(_syncService.UserCredentials != null && _syncService.UserCredentials.CommandPassword != null)
                {
                    commandPassword = _syncService.UserCredentials.CommandPassword;
                }

                // Unlike the V1 helper, this one also receives the remote-connection flag and
                // endpoint type from the sync service; the last argument is null.
                var watcher = new WebSocketNotificationHelper(SatelliteCloudDevice, observer, commandPassword, _syncService.IsRemoteConnection, _syncService.RemoteEndpointType, null);
                _observerMapV2[observer] = watcher;
                watcher.Start();
            }

        }

        /// <summary>
        /// Repeats AddObserverV2's capability check, so the observer is looked up in the same map
        /// it was added to as long as the reported capability has not changed.
        /// </summary>
        public void RemoveObserverV2(IItemObserverV2 observer)
        {
            if (!_syncService.HubCapabilities.SupportsV2Observers)
            {
                RemoveObserver(observer);
                return;
            }

            if (_observerMapV2.ContainsKey(observer))
            {
                var watcher = _observerMapV2[observer];
                watcher.Stop();
                _observerMapV2.Remove(observer);
            }
        }
		#endregion IPAN methods

		#region IPAN properties

		/// <summary>
		/// This setter and the similar ones below write only to the entity and call no sync-service
		/// method.
		/// </summary>
		public String Name {
			get { return _entity.Name; }
			set { _entity.Name = value; }
		}

		public Int32 Channel {
			get { return _entity.Channel; }
			set { _entity.Channel = value; }
		}

		public String NetworkKey {
			get { return _entity.NetworkKey; }
			set { _entity.NetworkKey = value; }
		}

		public String TrustCenter {
			get { return _entity.TrustCenter; }
			set { _entity.TrustCenter = value; }
		}

		public Int32 Identifier {
			get { return _entity.Identifier; }
			set { _entity.Identifier = value; }
		}

		public String ExtendedIdentifier {
			get { return _entity.ExtendedIdentifier; }
			set { _entity.ExtendedIdentifier = value; }
		}

		public Guid InstallationId {
			get { return _entity.InstallationId; }
			set { _entity.InstallationId = value; }
		}

		public String InstallationName {
			get { return _entity.InstallationName; }
			set { _entity.InstallationName = value; }
		}

		/// <summary>
		/// Setting the zip code also overwrites Latitude, Longitude and ObservesDST with the values
		/// LocationUtility returns for it; those three have no setters of their own.
		/// </summary>
		public Int32 ZipCode {
			get { return _entity.ZipCode; }
			set { 
				_entity.ZipCode = value;
				double latitude, longitude;
				bool observesDST;
				LocationUtility.GetLocationInfoForZipcode(value, out latitude, out longitude, out observesDST);
				_entity.Latitude = latitude;
				_entity.Longitude = longitude;
				_entity.ObservesDST = observesDST;
			}
		}

        public Double Latitude {
			get { return _entity.Latitude; }
		}

		public Double Longitude {
			get { return _entity.Longitude; }
		}

		public Boolean ObservesDST {
			get { return _entity.ObservesDST; }
		}

		/// <summary>
		/// Neither DSTOffset nor Timezone is touched by the zip-code lookup.
		/// </summary>
		public Double DSTOffset {
			get { return _entity.DSTOffset; }
			set { _entity.DSTOffset = value; }
		}

		public Double Timezone {
			get { return _entity.Timezone; }
			set { _entity.Timezone = value; }
		}

		public Boolean SlaveMode {
			get { return _entity.SlaveMode; }
			set { _entity.SlaveMode = value; }
		}

		public Boolean TelnetEnabled {
			get { return _entity.TelnetEnabled; }
			set { _entity.TelnetEnabled = value; }
		}

		public Int32 TelnetPort {
			get { return _entity.TelnetPort; }
			set { _entity.TelnetPort = value; }
		}

		public String TelnetUsername {
			get { return _entity.TelnetUsername; }
			set { _entity.TelnetUsername = value; }
		}

		public String TelnetPassword {
			get { return _entity.TelnetPassword; }
			set { _entity.TelnetPassword = value; }
		}

		public Int32 KeypadEngineVersion {
			get { return _entity.KeypadEngineVersion; }
			set { _entity.KeypadEngineVersion = value; }
		}

        public Boolean DeferObjectUpdates  {
			get{ return _deferObjectUpdates;}
            set
            {
                // The requested value is ANDed with SupportsMultiPut, so setting true on a hub
                // without multi-put leaves this false. The resulting value, not the requested one,
                // is passed to DebugLogger.
                _deferObjectUpdates = value && _syncService.HubCapabilities.SupportsMultiPut;
                DebugLogger.SetPrintTypeStatus(PANId, _deferObjectUpdates);
            }
        }

        /// <summary>
        /// Re-queried on each read, and only provisioned devices of this PAN are included.
        /// </summary>
        public IEnumerable<IDevice> Devices {
			get {
				var ret = ObjectRepository.GetInstance(PANId).GetItems<Device>((d) => d.PANId == this.PANId && d.IsProvisioned);
				return ret;
			}
		}

		/// <summary>
		/// Keeps only this PAN's IO interfaces that are WallStationButton and skips buttons without
		/// an output. There is no Distinct, so two buttons sharing one output yield it twice.
		/// </summary>
		public IEnumerable<IDevice> OutputInterfaces {
			get {
				var dataStore = ObjectRepository.GetInstance(PANId);
				var ret = dataStore
					.GetItems<IOInterface>((o) => o.PANId == this.PANId)
						.OfType<WallStationButton>()
						.Select(s => s.WallStationOutput)
						.Where(d => d != null);
				return ret;
			}
		}

		/// <summary>
		/// Each read filters this PAN's groups into a new list, so a returned result does not
		/// change with later repository updates.
		/// </summary>
		public IEnumerable<IGroup> Rooms {
			get {
				var toRemove = new List<IGroup>();
				var dataStore = ObjectRepository.GetInstance(PANId);
				foreach (var group in dataStore.GetItems<Group>((g) => g.PANId == this.PANId)) {
					// Only groups with devices are returned here; Zones returns every group of
					// this PAN.
					if (group.Devices.Any()) {
						toRemove.Add(group);
					}
				}
				return toRemove;
			}
		}

		/// <summary>
		/// Copies every group of this PAN into a new list on each read; unlike Rooms, groups
		/// without devices are included.
		/// </summary>
		public IEnumerable<IGroup> Zones {
			get {
				var ret = new List<IGroup>();
				foreach (var group in ObjectRepository.GetInstance(PANId).GetItems<Group>((g) => g.PANId == this.PANId)) {
					ret.Add(group);
				}
				return ret;
			}
		}

		/// <summary>
		/// Events, Actions and Scenes each run a fresh repository query per read, filtered by this
		/// PANId.
		/// </summary>
		public IEnumerable<IEvent> Events {
			get {
				var ret = ObjectRepository.GetInstance(PANId).GetItems<Event>((e) => e.PANId == this.PANId);
				return ret;
			}
		}

		public IEnumerable<IAPIAction> Actions {
			get {
				var ret = ObjectRepository.GetInstance(PANId).GetItems<APIAction>((a) => a.PANId == this.PANId);
				return ret;
			}
		}


		public IEnumerable<IBelridorHub> BelridorHubs {
			get {
				var ret = ObjectRepository.GetInstance(PANId).GetItems<BelridorHub>((l) => l.PANId == l.PANId);
				return ret;
			}
		}

		public IEnumerable<IBelridorDevice> BelridorDevices {
			get {
				var ret = ObjectRepository.GetInstance(PANId).GetItems<BelridorDevice>((l) => l.PANId == l.PANId);
				return ret;
			}
		}

		public IEnumerable<IScene> Scenes {
			get {
				var dataStore = ObjectRepository.GetInstance(PANId);
				var ret = dataStore.GetItems<Scene>((s) => s.PANId == this.PANId);
				return ret;
			}
		}


		/// <summary>
		/// Only base scene states are returned. CreateSceneCommon resolves the palette ids against
		/// this set.
		/// </summary>
		public IEnumerable<ISceneState> SceneStates {
			get {
				var ret  = ObjectRepository.GetInstance(PANId).GetItems<SceneState>((s) => s.IsBaseScene);
				return ret;
			}
		}

		public IEnumerable<IDeviceUsageData> DeviceUsageData {
			get {
				// The predicate accepts every item, so this returns all DeviceUsageData in this
				// PAN's repository instance; Interpan and Emitter below do the same for their
				// types.
				var ret = ObjectRepository.GetInstance(PANId).GetItems<DeviceUsageData>((panel) => true);
				return ret;
			}
		}

        public IEnumerable<IInterpan> Interpan
        {
            get
            {
                var ret = ObjectRepository.GetInstance(PANId).GetItems<InterpanBridge>((panel) => true);
                return ret;
            }
        }

        

        public IEnumerable<IEmitter> Emitter
        {
            get
            {
                var ret = ObjectRepository.GetInstance(PANId).GetItems<EmitterSet>((panel) => true);
                return ret;
            }
        }


        #endregion IPAN properties

        public IEnumerable<Guid> ItemIds
        {
            // Returns ids of every item in this PAN's repository instance, regardless of type.
            get { return ObjectRepository.GetInstance(PANId).GetAllItemIds(); }
        }

		public IEnumerable<String> RoomFunctions
		{
			get
			{
				// These are the only two values that GetDevicesForRoomFunction maps to device
				// lists.
				return new String[] { ContentConstants.TestRoomFunction, ContentConstants.ConferenceRoomFunction };
			}
		}

		/// <summary>
		/// Completes synchronously through Task.FromResult and ignores the token. Any other
		/// function name, including null, yields an empty sequence.
		/// </summary>
		public Task<IEnumerable<String>> GetDevicesForRoomFunction(String roomFunction, CancellationToken token)
		{
			switch (roomFunction)
			{
				case ContentConstants.TestRoomFunction:
					return Task.FromResult((IEnumerable<String>)new String[] { ContentConstants.TestRoomSwitch, ContentConstants.TestLoadPlug });
				case ContentConstants.ConferenceRoomFunction:
					return Task.FromResult((IEnumerable<String>)new String[] { ContentConstants.ConferenceRoomSwitch, ContentConstants.ConferenceRoomTouchpanel, ContentConstants.ConferenceRoomLED });
				default:
					return Task.FromResult((IEnumerable<String>)new String[] { });
			}
		}

		public async Task<IScene> CreateSceneAsync(String scene, IGroup masterGroup, CancellationToken token = default(CancellationToken))
		{
			// Uses content id 4 when the caller gives none.
			return await CreateSceneCommon(scene, masterGroup, 4, token);
		}

		public async Task<IScene> CreateSceneAsync(String scene, IGroup masterGroup, UInt16 contentID, CancellationToken token = default(CancellationToken))
		{
			return await CreateSceneCommon(scene, masterGroup, contentID, token);
		}

		private async Task<IScene> CreateSceneCommon(String scene, IGroup masterGroup, Int32 contentID, CancellationToken token)
		{
			// Each parsed id is resolved to the base scene state with that Id, keeping order and
			// duplicates; ids [2, 2, 5] give three entries, with state 2 twice. First throws
			// InvalidOperationException for an unknown id before the sync service is called.
			var palette = new List<ISceneState>(scene.ToIntArray().Select(tmpID => SceneStates.First(s => s.Id == tmpID)).ToList());
			// The original scene string is forwarded along with the resolved palette.
			return await _syncService.CreateScene(scene, masterGroup, contentID, palette, token);
		}

		/// <summary>
		/// Find the PanelDevice to send activate Button actions to
		/// </summary>
		/// <returns>The button action panel.</returns>
		public async Task<IDevice> GetButtonActionPanel(String name, CancellationToken token)
		{
			// Returns null for null, empty or whitespace names without querying any hub.
			if (String.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			foreach (var hub in BelridorHubs)
			{
				// Maps property 1 of each returned object to property 2; Dictionary.Add throws
				// ArgumentException if two outputs share a key.
				var object_properties = new Dictionary<string, string>();

				Func<Task> retrieve = async () =>
				{
					// The hub query uses exact response matching and honours the caller's token.
					var outputs = await LipSyncService.Instance.SendQueryToLipAsync(hub, $"GETPARENT, {hub.ProductId}, 1, 2", ResponseMatchStrategy.ExactMatch, token);

					foreach (var output in outputs)
					{
						object_properties.Add(output.ObjectProperties[1], output.ObjectProperties[2]);
					}
				};

				var main_task = retrieve();

                // Awaited immediately, so the dictionary is fully filled before the name lookup
                // below reads it.
                await main_task;

				if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
				{
					Logger.Instance.Info("Reversing Input Name {0}", name);
					// In a right-to-left UI culture the name is reversed with its digits preserved
					// before it is compared with the hub's values.
					name = name.ReverseStringWithNumbersPreserved();
				}
				
				// The name must equal a value exactly; First throws InvalidOperationException when
				// none matches.
				var link = object_properties.First(val => val.Value == name).Key;
				
				// Removes the hub ProductId plus a fixed suffix from the key, then takes the
				// number before a second fixed marker as the id.
				var id = link.Replace(hub.ProductId + mgucsenckh.tltxtsnygx(1091), "").GetNumberBeforeThe(mgucsenckh.tltxtsnygx(1103));
				var area = (int)hub.FetchProperty(SystemConstants.AREA);

				if (radTelnetTaskCollection.SEEDLINGPRODUCTNUMBERS.ContainsKey(hub.RadTelnetProductNumber))
				{
					// Hub product numbers listed in SEEDLINGPRODUCTNUMBERS add their mapped value
					// to the id.
					id += radTelnetTaskCollection.SEEDLINGPRODUCTNUMBERS[hub.RadTelnetProductNumber];
				}

				// Equals 10000 * BUTTONSPERDEVICE only when ceil(max(0, area - 1) /
				// AREANUMROUNDING) reaches ushort.MaxValue, and 0 otherwise. For area 1: max(0, 0)
				// = 0 and the ceiling is 0, so the offset is 0. Areas of 0 or below also give 0.
				var offset1 = (((Math.Ceiling((float)(Math.Max(0, area - 1)) / (float)SystemConstants.AREANUMROUNDING)) >= ushort.MaxValue) ? 10000 : 0) * SystemConstants.BUTTONSPERDEVICE;


				// First throws InvalidOperationException when no fixture's ProductId matches; the
				// return sits inside the loop, so only the first hub in BelridorHubs is ever
				// consulted.
				var device = BelridorDevices.First(d => (32768 + id * 32 + offset1) == (int)(d as BelridorDevice).ProductId);
                // The matched device has ProductId 32768 + id * 32 + offset1; for example, id 3
                // with offset 0 gives 32768 + 96 = 32864.
                return device;
			}
			// Reached only when BelridorHubs is empty, because the loop body either returns or
			// throws on its first pass.
			return null;
		}

		public async Task MultiPutObjects(IAPIAction action, CancellationToken token)
		{
            // Forwards straight to the sync service and does not check DeferObjectUpdates or
            // SupportsMultiPut.
            await _syncService.MultiPutObjects(action, token);
		}
	}
}
