/*
 * Exposes a read-only view of a publishing run's progress. Its counters and flags are read live
 * from the underlying entity, and each error record becomes a PublishingError tied to the status's
 * PAN. There is no sync service, so the status cannot be saved or refreshed.
 */
using com.oblania.API.Implementation.ClientSideEntities;
using System.Collections.Generic;
using com.oblania.API.Interfaces;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Entities;

namespace com.oblania.API.Implementation
{
	class PublishingStatus : BaseObject<PublishingStatusEntity>, IPublishingStatus
	{
		List<IPublishingError> ErrorList;

		public PublishingStatus(PublishingStatusEntity entity) : base(entity)
		{
			ErrorList = new List<IPublishingError>();
			// If the entity has no error array, the error list stays empty rather than null.
			if( _entity.Errors != null)
				foreach (PublishingErrorEntity entity_dev in _entity.Errors)
				{
					ErrorList.Add(new PublishingError(_entity.PANId, entity_dev.DeviceId, entity_dev.ErrorCode));
				}
		}

		/// <summary>
		/// For now, there is no sync service on information status
		/// </summary>
		override public void SetSyncService(SyncService svc) { }

		public bool IsRunning
		{
			get {
				return _entity.IsRunning;
			}
		}

		public bool Success {
			get {
				return _entity.Success;
			}
		}

		public bool Cancelled {
			get {
				return _entity.Cancelled;
			}
		}

		public int CurrentStage {
			get {
				return _entity.CurrentStage;
			}
		}

		public int TotalDeviceCount {
			get {
				return _entity.TotalDeviceCount;
			}
		}

		public int StageDeviceCount {
			get {
				return _entity.StageDeviceCount;
			}
		}

		public int StageDevicesCompleted {
			get {
				return _entity.StageDevicesCompleted;
			}
		}

		/// <summary>
		/// This returns the list built in the constructor, so it does not change if the entity's
		/// errors change later.
		/// </summary>
		public List<IPublishingError> ErrorDevices {
			get {
				return ErrorList;
			}
		}
	}
}
