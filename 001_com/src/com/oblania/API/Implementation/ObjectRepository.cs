/*
 * Keeps one in-memory object store per PAN id, each mapping an entity type to a Repository<T> that
 * stores items by Guid and records which sync-service type to build for that entity. Callers get a
 * store through GetInstance, then read and write items through the generic methods, which find the
 * typed Repository through GetRepository and throw for unregistered types. The typed item methods
 * lock the ObjectRepository instance, and Repository.RemoveItem also locks the Repository itself.
 * The non-generic lookups index the type map directly and take no lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace com.oblania.API.Implementation
{
	internal class ObjectRepository
	{
		/// <summary>
		/// Process-wide map from PAN id to its store; GetInstance adds entries and nothing shown
		/// here removes them.
		/// </summary>
		private static readonly Dictionary<Guid, ObjectRepository> s_objectRepositories = new Dictionary<Guid, ObjectRepository>();
		/// <summary>
		/// Generated once per process, so every store reports the same ClientId during a run and a
		/// new value on the next run.
		/// </summary>
		private static readonly Guid s_clientId = Guid.NewGuid();

		/// <summary>
		/// Creates the store on the first request for a PAN id and returns that same instance on
		/// every later call with that id.
		/// </summary>
		public static ObjectRepository GetInstance(Guid PANId)
		{
			if(!s_objectRepositories.ContainsKey(PANId))
			{
				s_objectRepositories[PANId] = new ObjectRepository(PANId);
			}
			return s_objectRepositories[PANId];
		}

		public static IEnumerable<ObjectRepository> All { get { return s_objectRepositories.Values; } }

		public static Guid ClientId {get {return s_clientId; } }

		public Guid PANId { get; set; }

		readonly Dictionary<Type, IRepository> _repoMap = new Dictionary<Type, IRepository> ();

		/// <summary>
		/// Registers twenty entity types, each with an empty Repository and the sync-service type
		/// that CreateSyncService instantiates later; a type left out here makes every typed call
		/// for it throw in GetRepository.
		/// </summary>
		public ObjectRepository (Guid _PANId)
		{
			PANId = _PANId;
			_repoMap[typeof(Device)] = new Repository<Device>(typeof(DeviceSyncService));
			_repoMap[typeof(Firmware)] = new Repository<Firmware>(typeof(FirmwareSyncService));
			_repoMap[typeof(NetworkInterface)] = new Repository<NetworkInterface>(typeof(NetworkInterfaceSyncService));
			_repoMap[typeof(IOInterface)] = new Repository<IOInterface>(typeof(IOInterfaceSyncService));
			_repoMap[typeof(IOFixture)] = new Repository<IOFixture>(typeof(IOFixtureSyncService));
			_repoMap[typeof(Emitter)] = new Repository<Emitter>(typeof(EmitterSyncService));
      _repoMap[typeof(Group)] = new Repository<Group>(typeof(GroupSyncService));
			_repoMap[typeof(GroupRelationship)] = new Repository<GroupRelationship>(typeof(GroupRelationshipSyncService));
			_repoMap[typeof(InputFixtureState)] = new Repository<InputFixtureState>(typeof(InputFixtureStateSyncService));
			_repoMap[typeof(Scene)] = new Repository<Scene>(typeof(SceneSyncService));
			_repoMap[typeof(SceneState)] = new Repository<SceneState>(typeof(SceneStateSyncService));
			_repoMap[typeof(Event)] = new Repository<Event>(typeof(EventSyncService));
			_repoMap[typeof(SatelliteCloudDevice)] = new Repository<SatelliteCloudDevice>(typeof(SatelliteCloudDeviceService));
			_repoMap[typeof(PAN)] = new Repository<PAN>(typeof(PANSyncService));
			_repoMap[typeof(DeviceUsageData)] = new Repository<DeviceUsageData>(typeof(DeviceUsageDataSyncService));
			_repoMap[typeof(InterpanBridge)] = new Repository<InterpanBridge>(typeof(InterpanBridgeSyncService));
			_repoMap[typeof(APIAction)] = new Repository<APIAction>(typeof(APIActionSyncService));
			_repoMap[typeof(BelridorHub)] = new Repository<BelridorHub>(typeof(BelridorHubSyncService));
			_repoMap[typeof(BelridorDevice)] = new Repository<BelridorDevice>(typeof(BelridorDeviceSyncService));
			_repoMap[typeof(EmitterSet)] = new Repository<EmitterSet>(typeof(EmitterSetSyncService));
		}

		public IEnumerable<Type> GetItemTypes()
		{
			return _repoMap.Keys;
		}

		/// <summary>
		/// With the twenty registered types, removing PAN and SatelliteCloudDevice leaves eighteen.
		/// </summary>
		public IEnumerable<Type> GetChildItemTypes()
		{
			return GetItemTypes().Where( t => (t != typeof(PAN)) && (t != typeof(SatelliteCloudDevice)) ); // PAN and SCD are the only non-child items
		}

		public AbstractSyncService CreateSyncService(Type t, ServiceContext s) 
		{
			// Indexes the map directly, so an unregistered type throws KeyNotFoundException rather
			// than the message GetRepository uses.
			IRepository repo = _repoMap[t];
			return repo.CreateSyncService (s);
		}

		public IEnumerable<IIdentifiable> GetAllItems()
		{
			List<IIdentifiable> list = new List<IIdentifiable>();

			// Builds a new list by concatenating the items of every repository, in the order the
			// dictionary enumerates its types.
			foreach (KeyValuePair<Type, IRepository> entry in _repoMap) {
				list.AddRange(entry.Value.AllItems);
			}
			return list;
		}

		public IEnumerable<IIdentifiable> GetItemsOfType(Type t)
		{
			IRepository repo = _repoMap [t];
			// Returns the repository's live value collection, not a copy, so later adds and
			// removes show through it.
			return repo.AllItems;
		}

		private Repository<T> GetRepository<T>() where T : class, IIdentifiable
		{
			Repository<T> repo = null;
			// Throws when T has no entry and also when the entry is not a Repository<T>; the
			// message is TYPE_NOT_REGISTERED_IN_REPO followed by T's simple name.
			if (_repoMap.ContainsKey (typeof(T))) {
				repo = _repoMap [typeof(T)] as Repository<T>;
			}

			if (repo == null) {
				throw new Exception (Strings.TYPE_NOT_REGISTERED_IN_REPO + typeof(T).Name);
			}

			return repo;
		}

		public IEnumerable<Guid> GetAllItemIds()
		{
			List<Guid> keys = new List<Guid>();
			foreach (var entry in _repoMap) {
				IRepository r = entry.Value;
				keys.AddRange(r.AllItemIds);
			}

			return keys;
		}

		public bool RepoIsEmpty<T>() where T : class, IIdentifiable
		{
			// An unregistered T throws here instead of returning true.
			var repo = GetRepository<T>();
			return (repo.ObjectMap.Count == 0);
		}

		public T GetItem<T>(Guid id) where T : class, IIdentifiable
		{
			lock (this)
			{
				var repo = GetRepository<T>();
				// An unknown id gives null rather than an exception.
				if (repo.ObjectMap.ContainsKey(id))
				{   
					return repo.ObjectMap[id];
				}
				return null;
			}
		}

		public IList<T> GetItems<T>(Guid[] ids) where T : class, IIdentifiable
		{
			lock (this)
			{
				var items = new List<T>();
				// just validate that the Types exist in the repo
				GetRepository<T>();

				// Missing ids are skipped and duplicates repeat, so ids [a, b, a] with b absent
				// yield [A, A]; GetItem takes the same lock again, which Monitor allows on the
				// owning thread.
				foreach (var id in ids)
				{
					var item = GetItem<T>(id);
					if (item != null)
						items.Add(item);
				}
				return items;
			}
		}

		public IList<T> GetItems<T>(Expression<Func<T, bool>> filter) where T : class, IIdentifiable
		{
			lock (this)
			{
				var repo = GetRepository<T>();
				var items = repo.ObjectMap.Values;
				// The expression is compiled on every call and run over the items in memory, and
				// ToList copies the matches while the lock is held.
				var list = items.Where(filter.Compile()).ToList();
				return list;
			}
		}

		public void AddItem<T>(T obj) where T : class, IIdentifiable
		{
			lock (this)
			{
				var repo = GetRepository<T>();
				// Storage is keyed by Id, so adding a second object with the same Id replaces the
				// first.
				repo.AddItem (obj);
			}
		}

		public void RemoveItem<T>(T obj) where T : class, IIdentifiable
		{
			lock (this)
			{
				var repo = GetRepository<T>();
				// Removal matches by Id only, so any object carrying a stored Id removes the
				// stored entry, and an absent Id is ignored.
				repo.RemoveItem (obj);
			}
		}

		/// <summary>
		/// Mark all Items in the ObjectRespository as deleted from the server (DeletedFromServer = true).
		/// Use this before doing the httpGet download, and then mark those that do come down with the rest of the 
		/// PAN space as not deleted. 
		/// 
		/// When that's done, call RemoveAllDeletedItems to clear out any that were taken care of.
		/// </summary>
		/// <typeparam name="T">The type to clean up.</typeparam>
		public void MarkAllAsDeleted<T>() where T : class, IIdentifiable
		{
			lock (this) {
				var repo = GetRepository<T>();
				foreach (var obj in repo.ObjectMap.Values) {
					obj.DeletedFromServer = true;
				}
			}
		}

		public void RemoveAllDeletedItems<T>() where T : class, IIdentifiable
		{
			lock (this) {
				var repo = GetRepository<T>();
				// ToArray copies the flagged items first, because removing dictionary entries
				// while enumerating its values would throw.
				var deletedItems = repo.ObjectMap.Values.Where(s => s.DeletedFromServer).ToArray();
				foreach (var obj in deletedItems) {
					repo.RemoveItem(obj);
				}
			}
		}
	}

	/// <summary>
	/// Typed store for one entity type: items keyed by their Id, plus the sync-service type to
	/// build for them.
	/// </summary>
	internal class Repository<T> : IRepository where T : class, IIdentifiable
	{
		readonly Type _syncServiceType;

		public Repository(Type syncServiceType)
		{
			ObjectMap = new Dictionary<Guid, T>();
			_syncServiceType = syncServiceType;
		}

		public AbstractSyncService CreateSyncService(ServiceContext s)
		{
			// Activator needs a constructor of the stored type that accepts the ServiceContext,
			// and the as cast yields null if the created object is not an AbstractSyncService.
			return Activator.CreateInstance(_syncServiceType, s) as AbstractSyncService;
		}

		public void AddItem(T obj)
		{
			// Overwrites rather than throwing on a duplicate Id.
			ObjectMap[obj.Id] = obj;
		}

		public void RemoveItem(T obj)
		{
			lock(this) {
				if(ObjectMap.ContainsKey(obj.Id)) {
					ObjectMap.Remove (obj.Id);
				}
			}
		}

		public Dictionary<Guid, T> ObjectMap { get; set; }

		public IEnumerable<Guid> AllItemIds {
			get { return ObjectMap.Keys; }
		}

		public IEnumerable<IIdentifiable> AllItems {
			get { return ObjectMap.Values; }
		}
	}
}
