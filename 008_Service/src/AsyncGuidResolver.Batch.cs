/*
 * Runs a batch of device items in three phases. First, each item is prepared one at a time by
 * ProcessItemAsync. Next, the items that survived preparation are resolved concurrently through
 * RunPairAsync. Finally, each resolved result is applied in turn with ApplyResultAsync. Failures
 * reported as ItemProcessingException are collected into one error list instead of stopping the
 * batch, and an item that fails in one phase is left out of the later phases. During resolving and
 * applying, every group of the first item's project has its updates suspended and a refresh open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


public partial class AsyncGuidResolver : IStateTracker {

	//-----------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Prepares the items one by one, resolves them simultaneously and applies the results
	/// </summary>
	/// <param name="items"></param>
	/// <returns></returns>
	public async Task RunBatchAsync ( IEnumerable<DeviceItem> items )
	{
		LogManager.Current.Info( ResourceStrings.Get(32538) );
		// The stopwatch field is shared across batches and restarted here, so the seconds logged
		// at the end cover only this batch.
		stopwatch.Restart();

		var errorList = new List<DeviceResult<Device>>();

		// The input is materialized once so later Except calls can filter it by item.
		IList<DeviceItem> pendingItems = items.ToList();
		var failedItems = new List<DeviceItem>();

		foreach ( var item in pendingItems ) {
			try {
				// Awaiting inside the loop means preparation runs strictly one item at a time,
				// even though each call is moved to the thread pool.
				await Task.Run(async () => { await ProcessItemAsync(item); });
			} catch ( ItemProcessingException e ) {
				errorList.Add(new DeviceErrorResult<Device>((Device)item, e.Fault.Message, "", "", "", ""));
				failedItems.Add(item);
			}
		}

		// Items whose preparation failed are dropped. For example, with items A, B and C where B
		// fails, only A and C are resolved.
		pendingItems = pendingItems.Except(failedItems).ToList();
		var resultTasks = new List<Task<ConnectionTarget>>();
		var faultedTasks = new List<Task<ConnectionTarget>>();

		//assume all items share the same project
		if ( items.FirstOrDefault() != null ) {
			var project = ((Device)items.First()).Project;
			foreach ( var group in project.Groups ) {
				((ControlItem)group).SuspendUpdates();
				group.BeginRefresh();
			}
		}

		try {
			// Select starts every resolution at once. WhenAll rethrows only one exception, so the
			// catch block inspects each task to record all of the failures.
			resultTasks = pendingItems.Select(RunPairAsync).ToList();
			await Task.WhenAll(resultTasks);
		} catch {
			foreach ( var faulted in resultTasks ) {
				if ( faulted.IsFaulted ) {
					// Task.Exception is an AggregateException, and only its first inner exception
					// is checked.
					if ( faulted.Exception.InnerException is ItemProcessingException ) {
						var failure = (faulted.Exception.InnerException as ItemProcessingException);
						faultedTasks.Add(faulted);
						errorList.Add(new DeviceErrorResult<Device>((Device)failure.Target, failure.Fault.Message, "", "", "", ""));
					} else {
						// Any other exception type aborts the whole batch.
						throw faulted.Exception;
					}
				}
			}
		}
		// Only tasks that did not fault remain, so reading Result below does not rethrow a
		// resolution error.
		resultTasks = resultTasks.Except(faultedTasks).ToList();

		foreach ( var pending in resultTasks ) {
			try {
				await Task.Run(async () => await ApplyResultAsync(pending.Result));
			} catch ( ItemProcessingException e ) {
				var failedItem = pending.Result.Target;
				errorList.Add(new DeviceErrorResult<Device>((Device)failedItem, e.Fault.Message, "", "", "", ""));
			}
		}

		if ( items.FirstOrDefault() != null ) {
			var project = ((Device)items.First()).Project;
			foreach ( var group in project.Groups ) {
				((ControlItem)group).ResumeUpdates();
				group.EndRefresh();
			}
		}

		LogManager.Current.Info(ResourceStrings.Get(32631) + stopwatch.Elapsed.TotalSeconds);
		// Errors from all three phases are raised together, after the groups have been resumed.
		if ( errorList.Any() )
			throw new DeviceErrorException(errorList);
	}

	//-----------------------------------------------------------------------------------------------------------------
	async Task<ConnectionTarget> FetchRecordAsync(DeviceItem item)
	{
		var timer = new Stopwatch();
		var collectedIds = new List<Guid>();

		try {
			LogManager.Current.Info(ResourceStrings.Get(32430), ((Device)item).Name);
			timer.Start();

			var session = FirstRuleItem(item);
			// Guids are appended in a fixed order: filter, rule steps, parents, then children.
			collectedIds.AddRange(await ResolveFilterAsync(((Device)item).Project, item));

			var steps = ((Device)item).Project.Contexts.Where(IsResourceActive).ToArray();
			collectedIds.AddRange(await ResolveGuidsAsync(item, session, GetRuleSet(item), steps));
			collectedIds.AddRange(await ResolveParentsAsync(item));
			collectedIds.AddRange(await ResolveChildrenAsync(item));

			LogManager.Current.Info(ResourceStrings.Get(32395), ((Device)item).Name, timer.Elapsed.TotalSeconds);
		} catch (DeviceErrorException ex) {
			// A DeviceErrorException is wrapped as it stands. Any other exception becomes an
			// UnapprovedError carrying its message and stack trace.
			throw new ItemProcessingException(item, ex);
		} catch (Exception ex) {
			throw new ItemProcessingException(item, new DeviceErrorException(new UnapprovedError<Device>((Device)item, ResourceStrings.Get(32481) + ex.Message + ResourceStrings.Get(28044) + ex.StackTrace, "")));
		}

		return new ConnectionTarget(item, collectedIds);
	}

	//-----------------------------------------------------------------------------------------------------------------
	async Task ProcessItemAsync(DeviceItem item)
	{
		// The log scope is disposed when the method exits, including when it throws.
		using( LogContext.Current.PushScope(ResourceStrings.Get(32455) + ((Device)item).Name) ) {
			try {
				LogManager.Current.Info(ResourceStrings.Get(32470) + ((Device)item).Name);

				var timer = new Stopwatch();
				timer.Start();

				await ApplyOwnerAsync(FirstRuleItem(item), item);
				await SetActive(item, false);

				var project = (DeviceBase)((Device)item).Project;
				// Paused state is applied unless the config respects paused state and the project
				// is not paused.
				if ( !config.RespectPausedState || project.IsPaused )
					await SetPausedAll(new[] { item }, project.IsPaused);

				var session = FirstRuleItem(item);
				// Tracking is switched off only for the duration of this save.
				session.IsTracking = false;
				await session.SaveAsync(CancellationToken.None);
				session.IsTracking = true;

				LogManager.Current.Info(ResourceStrings.Get(32311) + ((Device)item).Name);
			} catch (DeviceErrorException ex) {
				throw new ItemProcessingException(item, ex);
			} catch (Exception ex) {
				throw new ItemProcessingException(item, new DeviceErrorException(new UnapprovedError<Device>((Device)item, ResourceStrings.Get(32281) + ex.Message + ResourceStrings.Get(28044) + ex.StackTrace, "")));
			}
		}
	}
}
