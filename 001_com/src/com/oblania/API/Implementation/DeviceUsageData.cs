using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Read-only view over a usage entity; every value comes from the entity, so it changes only
    /// after RefreshItemAsync.
    /// </summary>
    class DeviceUsageData : BaseObject<Entities.DeviceUsageDataEntity>, IDeviceUsageData
    {
        SyncService<DeviceUsageData> _syncService;

        public DeviceUsageData(Entities.DeviceUsageDataEntity entity, SyncService<DeviceUsageData> syncService) : base(entity)
        {
            _syncService = syncService;
        }

        /// <summary>
        /// The "as" cast leaves the field null for any service that is not a
        /// SyncService&lt;DeviceUsageData&gt;, and later update or refresh calls then fail on it.
        /// </summary>
        public override void SetSyncService(ISyncService svc)
        {
            _syncService = svc as SyncService<DeviceUsageData>;
        }

        public Guid DeviceId { get { return _entity.DeviceId; } }
        /// <summary>
        /// Looked up in the repository for this object's PANId on every read, so it yields null
        /// when the device is not loaded there.
        /// </summary>
        public IDevice ParentDevice { get { return Oblania.Types.ObjectRepository.GetInstance(PANId).GetItem<Device>(DeviceId) as IDevice; } }
        public DateTime StartDate { get { return _entity.StartDate; } }
        public DateTime EndDate { get { return _entity.EndDate; } }
        public double EnergyConsumption { get { return _entity.EnergyConsumption; } }
        public double RunTime { get { return _entity.RunTime; } }
        public double CircadianRunTime { get { return _entity.CircadianRunTime; } }

		/// <summary>
		/// Updates the data on the API.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		/// <exception cref="System.OperationCanceledException">Thrown if the token has cancellation requested.</exception>
		public async Task UpdateItemAsync(CancellationToken token = default(CancellationToken))
        {
            // Checked here so a cancelled token throws before any call reaches the sync service.
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

		/// <summary>
		/// Refreshes the data from the API.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		/// <exception cref="System.OperationCanceledException">Thrown if the token has cancellation requested.</exception>
		public async Task RefreshItemAsync(CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }
    }
}
