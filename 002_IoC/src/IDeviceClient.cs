/*
 * Declares the client for one device and the record types it serves. IDeviceClient also implements
 * ISessionFactory, so the object that provisions, starts, stops, pauses, reboots and resets the
 * device is also the one that opens IRemoteSession objects. Activity recorders attach and detach
 * through paired register and unregister calls. IAccessRule and IDeviceRecord expose only getters.
 * The record-changing calls (assign, add or remove a rule, set a slot) each return an
 * IDeviceRecord. Every async call takes an optional CancellationToken that defaults to one that
 * never cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.IoC;

/// <summary>Client for a single device and the sessions opened on it</summary>
public interface IDeviceClient : ISection, IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged, ISessionFactory
{
	String DeviceName { get; }

	Boolean IsRegistered { get; }

	void RegisterRecorder
		( IActivityRecorder recorder
		);

	void UnregisterRecorder
		( IActivityRecorder recorder
		);

	/// <summary>
	/// Adds an optional log callback, null by default, that RegisterRecorder lacks; because
	/// IBatchActivityRecorder extends IActivityRecorder, a batch recorder can be passed to either
	/// method.
	/// </summary>
	void RegisterBatchRecorder
		( IBatchActivityRecorder recorder
		, Action<String> log = null
		);

	void UnregisterBatchRecorder
		( IBatchActivityRecorder recorder
		);

	/// <summary>
	/// Marked obsolete in favour of ProvisionAsync, which takes the device and owner ids, key,
	/// overwrite flag, label and restart flag explicitly instead of the group alone.
	/// </summary>
	[Obsolete("Use ProvisionAsync instead! Once everyone updates FW, that is...")]
	Task ProvisionDeviceAsync
		( IGroup2 group
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ProvisionAsync
		( IGroup2 group
		, Guid deviceId
		, Guid ownerId
		, Byte[] key
		, Boolean overwrite
		, String label
		, Boolean restart
		, CancellationToken cancellationToken = default(CancellationToken));

	Task SetEnabledAsync
		( Boolean enabled
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IEnumerable<IMenuSection>> GetMenuSectionsAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task StartAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task StopAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task PauseAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task ResumeAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task<IReport> GetReportAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task SetClockAsync
		( DateTime time
		, CancellationToken cancellationToken = default(CancellationToken));

	Task RebootAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task ResetDeviceAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Boolean IsProvisioned();

	IEnumerable<IDeviceRecord> GetCachedDeviceRecords();

	/// <summary>
	/// RefreshDeviceRecordsAsync and GetDeviceRecordsAsync share a fromScratch flag that defaults
	/// to false; the first returns no value and the second returns records, while
	/// GetCachedDeviceRecords returns records synchronously.
	/// </summary>
	Task RefreshDeviceRecordsAsync
		( Boolean fromScratch = false
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IEnumerable<IDeviceRecord>> GetDeviceRecordsAsync
		( Boolean fromScratch = false
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IDeviceRecord> GetDeviceRecordAsync
		( Guid deviceId
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Takes a serialNumber String where the other overload takes a deviceId Guid, so the
	/// argument's type picks the overload.
	/// </summary>
	Task<IDeviceRecord> GetDeviceRecordAsync
		( String serialNumber
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IDeviceRecord> AssignDeviceRecordAsync
		( Guid deviceId
		, Guid ownerId
		, Boolean activate = true
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IDeviceRecord> AddAccessRuleAsync
		( IDeviceRecord record
		, IAccessRule rule
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Identifies the rule by two Guids, unlike AddAccessRuleAsync, which takes the record and rule
	/// objects; ruleId has the same type as IAccessRule.RuleId.
	/// </summary>
	Task<IDeviceRecord> RemoveAccessRuleAsync
		( Guid deviceId
		, Guid ruleId
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IDeviceRecord> SetSlotAsync
		( Guid deviceId
		, Int32 slot
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IEnumerable<Scene>> GetScenesAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task<SyncPayload> GetSyncPayloadAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// targetId is nullable, so a caller can pass null to give no target.
	/// </summary>
	Task ApplyAssignmentAsync
		( Assignment assignment
		, Guid? targetId
		, Int32 slot
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<String> GetVersionAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task<IEnumerable<ItemRecord>> GetItemRecordsAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task<Boolean> ApplyTuningAsync
		( Guid deviceId
		, Tuning tuning
		, CancellationToken cancellationToken = default(CancellationToken));
}

public interface IAccessRule
{
	Boolean CanRead { get; }

	Guid RuleId { get; }

	Boolean CanWrite { get; }

	Int32 Level { get; }

	String Scope { get; }

	Int32 Weight { get; }

	Boolean IsInherited { get; }
}

public interface IDeviceRecord
{
	Guid DeviceId { get; }

	Boolean IsActive { get; }

	Int32 Generation { get; }

	String Model { get; }

	Guid OwnerId { get; }

	Int32 Slot { get; }

	String Label { get; }

	String SerialNumber { get; }

	IEnumerable<IAccessRule> AccessRules { get; }
}
