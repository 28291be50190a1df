/*
 * Defines callbacks for activity notices: IActivityRecorder takes one entry with id, state,
 * address, reachability and time, and IBatchActivityRecorder extends it with batch start, batch
 * end and change-list calls.
 */
using System;

public enum ActivityState
{
	Idle,
	Active,
	Paused
}

public enum ChangeSource
{
	Local,
	Remote,
	Merged
}

/// <summary>Receives activity notifications</summary>
public interface IActivityRecorder
{
	void RecordActivity
		( Guid id
		, ActivityState state
		, UInt16 address
		, Boolean isReachable
		, DateTime timestamp
		);
}

/// <summary>Receives activity notifications grouped in batches</summary>
public interface IBatchActivityRecorder : IActivityRecorder
{
	void RecordBatchStart(DateTime timestamp);

	void RecordBatchEnd(DateTime timestamp);

	void RecordBatchChanges(Guid[] ids, ChangeSource source);
}
