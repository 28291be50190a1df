/*
 * Runs sync operations through the ApplicationService (full location sync, single-location upload,
 * metadata download and a batch download over a tree list), feeds progress into SyncText and
 * raises an event when each finishes. Each operation starts an async call and continues on the UI
 * scheduler captured in the constructor. Failures go to HandleMergeFailure or a
 * HandleExceptionType overload. These log an exception event, set ErrorText, show the error, and
 * store retry and ignore closures in FprRetryFunction and FprIgnoreFunction for RetryCommand and
 * IgnoreErrorCommand to invoke. Every failure overwrites both closures, so only the latest
 * failure's choices remain.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Oblania.MockUp.Modules.Common;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.Syncing
{
    public sealed class OblaniaSyncViewModel : ViewModelBase, IViewModel
    {
        public event Action<bool> SyncCompleted;

        public event Action<bool> LocationSyncCompleted;

        public event Action<LocationMetaData> MetaDataSynced;

        public event Action LocationsSynced;

        #region Properties

        private readonly ApplicationService _SyncService;
        private readonly IMessenger _Messenger;
        /// <summary>
        /// Continuations passed this scheduler run on the constructing thread's synchronization
        /// context, so SyncText, ErrorText and IsShowingError are set there.
        /// </summary>
        private readonly TaskScheduler _uiThreadScheduler;
        private readonly IPersistenceService _PersistenceService;

        /// <summary>
        /// Both stay null until the first failure; each failure handler replaces them with closures
        /// bound to the failing call and its arguments.
        /// </summary>
        private Action FprRetryFunction;
        private Action FprIgnoreFunction;

        private string _SyncText;

        public string SyncText
        {
            get { return _SyncText; }
            set
            {
                _SyncText = value;
                RaisePropertyChanged(() => SyncText);
            }
        }

        private bool _IsShowingError;

        public bool IsShowingError
        {
            get { return _IsShowingError; }
            set
            {
                _IsShowingError = value;
                RaisePropertyChanged(() => IsShowingError);
            }
        }

        private string _ErrorText;

        public string ErrorText
        {
            get { return _ErrorText; }
            set
            {
                _ErrorText = value;
                RaisePropertyChanged(() => ErrorText);
            }
        }

        private ICommand _RetryCommand;

        public ICommand RetryCommand
        {
            get { return _RetryCommand; }
        }

        private ICommand _IgnoreErrorCommand;

        public ICommand IgnoreErrorCommand
        {
            get { return _IgnoreErrorCommand; }
        }

        #endregion

        #region Constructor

        public OblaniaSyncViewModel(ApplicationService controller, IMessenger messenger, IPersistenceService Persistenceservice)
        {
            _SyncService = controller;
            _Messenger = messenger;
            _PersistenceService = Persistenceservice;
            // FromCurrentSynchronizationContext throws InvalidOperationException when the current
            // thread has no synchronization context, so the constructor must run on a thread that
            // has one.
            _uiThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            _IsShowingError = false;
            this._RetryCommand = new RelayCommand((a) => MethodToCommandRetry(a));
            this._IgnoreErrorCommand = new RelayCommand((a) => MethodToCommandIgnore(a));
        }

        #endregion

        #region Methods

        public async Task RunSyncAsync()
        {
        }

        /// <summary>
        /// On failure, Retry calls StartSync again and Ignore reports SyncCompleted(false); on
        /// success SyncCompleted(true) is raised.
        /// </summary>
        public void StartSync()
        {
            // Progress<string> posts each report to the context it was created on, so SyncText
            // updates arrive on the calling thread.
            var syncProgress = new Progress<string>(progressText => SyncText = progressText);

            _SyncService.SyncLocationsAsync(syncProgress)
                .ContinueWith(task =>
                    {
                        // Exception is set only for a faulted task; a cancelled task has none and
                        // takes the success branch.
                        if (task.Exception != null)
                        {
                            HandleMergeFailure(task.Exception, this.StartSync, this.OnSyncCompleted);
                        }
                        else
                        {
                            OnSyncCompleted(true);
                        }
                    }, _uiThreadScheduler);

        }

        /// <summary>
        /// Loads the full location, marks it SyncUpNeeded, saves it, then uploads it. Both Result
        /// calls block the calling thread until the persistence work finishes. If the load or the
        /// save fails, Retry reruns this whole method with the same metadata and Ignore raises
        /// LocationSyncCompleted(false).
        /// </summary>
        public void UpdateLocationSyncStatus(LocationMetaData metadata)
        {
            Location location;

            var LoadResult = _PersistenceService.LoadFullLocationAsync(metadata.Id).Result;

            if (LoadResult.Status == PersistenceStatus.Successful)
            {
                location = LoadResult.Item;

                location.SyncStatus = LocationSyncStatus.SyncUpNeeded;

                var saveresult = _PersistenceService.SaveLocationAsync(location).Result;

                // A null save result does not count as a failure, so the method goes on to the
                // upload.
                if (saveresult != null && saveresult.Status != PersistenceStatus.Successful)
                {
                    // Only the in-memory location gets this status; nothing here saves it.
                    location.SyncStatus = LocationSyncStatus.SyncDisabled;
                    this.HandleExceptionType(new Exception("Unable to update sync status"), this.UpdateLocationSyncStatus, this.OnLocationSyncCompleted, metadata);
                    return;
                }
            }
            else
            {
                this.HandleExceptionType(new Exception("Unable to update sync status"), this.UpdateLocationSyncStatus, this.OnLocationSyncCompleted, metadata);
                return;
            }
            // Reached only after a successful load and a save that did not report a failure.
            this.UploadLocation(location);
        }
        
        public void UploadLocation(Location location)
        {
            var syncProgress = new Progress<string>(progressText => SyncText = progressText);
            _SyncService.SaveAndUploadLocationAsync(location, syncProgress)
                .ContinueWith(task =>
                {
                    if (task.Exception != null)
                    {
                        // Resets the status and broadcasts the location through the messenger so
                        // its listeners see that an upload is still needed. Retry then uploads the
                        // same object again.
                        location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
                        _Messenger.Send(new MessageDefinitions.LocationMessage { Location = location });
                        HandleExceptionType(task.Exception, this.UploadLocation, this.OnLocationSyncCompleted, location);
                    }
                    else
                    {
                        OnLocationSyncCompleted(true);
                    }
                }, _uiThreadScheduler);
        }

        public void SyncMetaData(LocationMetaData metaData)
        {
            var syncProgress = new Progress<string>(progressText => SyncText = progressText);
            _SyncService.DownloadMetadataAsync(metaData, syncProgress)
                .ContinueWith(task =>
                {
                    if (task.Exception != null)
                    {
                        // The inner exception's message is shown when it is non-empty, because it
                        // gives a more specific reason than the outer AggregateException.
                        // Otherwise the overload falls back to the generic text. In both cases
                        // Ignore raises MetaDataSynced with the same metadata, just as a success
                        // would.
                        if (task.Exception.InnerException != null && task.Exception.InnerException.Message != null && task.Exception.InnerException.Message != "")
                        {
                            HandleExceptionType(task.Exception, this.SyncMetaData, this.OnMetaDataSynced, metaData, task.Exception.InnerException.Message);
                        }
                        else
                        {
                            HandleExceptionType(task.Exception, this.SyncMetaData, this.OnMetaDataSynced, metaData);
                        }
                    }
                    else
                    {
                        OnMetaDataSynced(metaData);
                    }
                }, _uiThreadScheduler);

        }

        /// <summary>
        /// Downloads metadata for each item from startingPoint on, one at a time. Every such item
        /// must be an InstallationTreeItem, because the as cast yields null for other types and
        /// reading Location then throws outside the try blocks. If the list is empty or
        /// startingPoint is past the end, nothing runs and LocationsSynced is not raised. As async
        /// void, callers cannot await it.
        /// </summary>
        public async void SyncLocationItems(ObservableCollection<FilterableTreeItem> LocationItemList, int startingPoint)
        {
            for (int i = startingPoint; i < LocationItemList.Count; i++)
            {
                LocationMetaData locationMetaData = (LocationItemList[i] as InstallationTreeItem).Location;
                // Only the last item raises LocationsSynced on success. A failure here gets an
                // Ignore that raises LocationsSynced anyway and a Retry that resumes at this
                // index.
                if (i == LocationItemList.Count - 1)
                {
                    try
                    {
                        await _SyncService.DownloadMetadataAsync(locationMetaData, new Progress<string>(progressText => SyncText = progressText));

                        OnLocationsSynced();
                    }
                    catch (Exception ex)
                    {
                        HandleExceptionType(ex, this.SyncLocationItems, this.OnLocationsSynced, LocationItemList, i);
                    }
                    // i is already the last index, so the loop ends here.
                    continue;
                }

                try
                {
                    await _SyncService.DownloadMetadataAsync(locationMetaData, new Progress<string>(progressText => SyncText = progressText));
                }
                catch (Exception ex)
                {
                    // Retry resumes at i and Ignore resumes at i + 1, skipping the failing item.
                    // For example, with three items, a failure at index 1 offers
                    // SyncLocationItems(list, 1) or SyncLocationItems(list, 2); the latter
                    // downloads only the last item and then raises LocationsSynced.
                    HandleExceptionType(ex, this.SyncLocationItems, LocationItemList, i);
                    return;
                }
            }
        }

        /// <summary>
        /// Before any failure, FprRetryFunction is null and the command does nothing.
        /// </summary>
        private void MethodToCommandRetry(object _Object)
        {
            if (this.FprRetryFunction != null)
            {
                this.FprRetryFunction();
            }
        }

        private void MethodToCommandIgnore(object _Object)
        {
            // The SyncError event is logged even when no ignore closure has been set.
            _PersistenceService.CreateEvent(Event.EventTypes.SyncError, "User clicked to ignore sync failure.");
            if (this.FprIgnoreFunction != null)
            {
                this.FprIgnoreFunction();
            }
        }

        /// <summary>
        /// Always shows the generic message. Its Retry hides the error before rerunning, and its
        /// Ignore passes false to the completion callback.
        /// </summary>
        private void HandleMergeFailure(Exception e, Action retryaction, Action<bool> ignoreaction)
        {

            _PersistenceService.CreateExceptionEvent(e);
            ErrorText = "Failed to sync. Please make sure you have an Internet connection and retry or restart Design Studio. If this problem persists contact Oblania Support.";
            IsShowingError = true;
            FprRetryFunction = () =>
            {
                this.IsShowingError = false;
                retryaction();
            };
            FprIgnoreFunction = () => ignoreaction(false);
        }

        /// <summary>
        /// Ignore calls the retry action with storedInt + 1, so a list sync moves to the next
        /// index. This closure does not clear IsShowingError, so the error stays visible until
        /// Retry or a completion helper clears it.
        /// </summary>
        private void HandleExceptionType<a>(Exception e, Action<a, int> retryaction, a parameter, int storedInt)
        {
            _PersistenceService.CreateExceptionEvent(e);
            if (e.Message != null)
            {
                ErrorText = "Failed to sync. " + e.Message;
            }
            else
            {
                ErrorText = "Failed to sync. Please make sure you have an Internet connection and retry or restart Design Studio. If this problem persists contact Oblania Support.";
            }
            IsShowingError = true;
            FprRetryFunction = () =>
            {
                this.IsShowingError = false;
                retryaction(parameter, storedInt);
            };
            FprIgnoreFunction = () => retryaction(parameter, storedInt + 1);
        }

        /// <summary>
        /// Retry resumes at storedInt, while Ignore calls a parameterless action, which
        /// SyncLocationItems uses for its last item.
        /// </summary>
        private void HandleExceptionType<a>(Exception e, Action<a, int> retryaction, Action ignoreaction, a parameter, int storedInt)
        {
            _PersistenceService.CreateExceptionEvent(e);
            if (e.Message != null)
            {
                ErrorText = "Failed to sync. " + e.Message;
            }
            else
            {
                ErrorText = "Failed to sync. Please make sure you have an Internet connection and retry or restart Design Studio. If this problem persists contact Oblania Support.";
            }
            IsShowingError = true;
            FprRetryFunction = () =>
            {
                this.IsShowingError = false;
                retryaction(parameter, storedInt);
            };
            FprIgnoreFunction = () => ignoreaction();
        }

        /// <summary>
        /// Used for location-level failures: the text is always generic and Ignore reports false to
        /// the completion callback.
        /// </summary>
        private void HandleExceptionType<a>(Exception e, Action<a> retryaction, Action<bool> ignoreaction, a parameter)
        {
            _PersistenceService.CreateExceptionEvent(e);
            ErrorText = "Failed to sync. Please make sure you have an Internet connection and retry or restart Design Studio. If this problem persists contact Oblania Support.";
            IsShowingError = true;
            FprRetryFunction = () =>
            {
                this.IsShowingError = false;
                retryaction(parameter);
            };
            FprIgnoreFunction = () => ignoreaction(false);
        }

        /// <summary>
        /// A null Message selects the generic text; otherwise Message is appended. Ignore passes
        /// the same parameter to the ignore action, so the callback sees the argument that failed.
        /// </summary>
        private void HandleExceptionType<a>(Exception e, Action<a> retryaction, Action<a> ignoreaction, a parameter, string Message = null)
        {
            _PersistenceService.CreateExceptionEvent(e);
            if (Message == null)
            {
                ErrorText = "Failed to sync. Please make sure you have an Internet connection and retry or restart Design Studio. If this problem persists contact Oblania Support.";
            }
            else
            {
                ErrorText = "Failed to sync. " + Message;
            }
            IsShowingError = true;
            FprRetryFunction = () =>
            {
                this.IsShowingError = false;
                retryaction(parameter);
            };
            FprIgnoreFunction = () => ignoreaction(parameter);
        }

        /// <summary>
        /// Each completion helper hides any error and clears the progress text before raising its
        /// event. An error shown earlier therefore closes when a later completion is reached,
        /// including one reached through Ignore.
        /// </summary>
        private void OnSyncCompleted(bool success)
        {
            IsShowingError = false;
            SyncText = null;
            if (SyncCompleted != null)
            {
                SyncCompleted(success);
            }
        }

        private void OnLocationSyncCompleted(bool success)
        {
            IsShowingError = false;
            SyncText = null;
            if (LocationSyncCompleted != null)
            {
                LocationSyncCompleted(success);
            }
        }

        private void OnMetaDataSynced(LocationMetaData metaData)
        {
            IsShowingError = false;
            SyncText = null;
            if (MetaDataSynced != null)
            {
                MetaDataSynced(metaData);
            }
        }

        private void OnLocationsSynced()
        {
            IsShowingError = false;
            SyncText = null;
            if (LocationsSynced != null)
            {
                LocationsSynced();
            }
        }

        #endregion
    }
}
