/*
 * Presents one location record as a selectable, searchable tree node with bindable labels and
 * three commands. Selecting calls the LocationSelected callback, sync-now calls SyncRequested, and
 * sharing sends a view-model message through the messenger carrying a new ShareInstallViewModel.
 * Sync and share are enabled only while the application service reports an empty command queue.
 * Labels such as sync status, helper text and age are computed from the held record on each read.
 * They are therefore refreshed by re-raising change notifications when the record is replaced or
 * changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationRoot;

namespace Oblania.MockUp.Modules.Common
{
    public sealed class InstallationTreeItem : FilterableTreeItem
    {
        /// <summary>
        /// Handed to the share view model, and asked whether its command queue is empty before sync
        /// or share may run.
        /// </summary>
        private readonly ApplicationService _commandRunner;
        /// <summary>
        /// The held location record; every label and search term reads from it without a null
        /// check.
        /// </summary>
        private LocationMetaData _sst;
        private readonly IMessenger _messenger;
        private readonly ICommand _selectLocationCommand;
        private readonly ICommand _syncNowCommand;
        private readonly ICommand _shareInstallCommand;
        private bool _syncInProgress;

        /// <summary>
        /// Set by the owner; when left null, selecting the node does nothing.
        /// </summary>
        public Action<InstallationTreeItem> LocationSelected { get; set; }
        /// <summary>
        /// Set by the owner; when left null, the sync-now command does nothing.
        /// </summary>
        public Action<InstallationTreeItem> SyncRequested { get; set; }

        public ICommand SelectLocationCommand => _selectLocationCommand;
        public ICommand SyncNowCommand => _syncNowCommand;
        public ICommand ShareInstallCommand => _shareInstallCommand;

        public LocationMetaData Location
        {
            get => _sst;
            set
            {
                // The labels below are derived from the location, so they are re-announced along
                // with it.
                _sst = value;

                RaisePropertyChanged(() => Location);
                RaisePropertyChanged(() => SyncStatus);
                RaisePropertyChanged(() => RightClickHelperMessage);
                RaisePropertyChanged(() => Title);
                RaisePropertyChanged(() => IsSecureInstallation);
                RaisePropertyChanged(() => RelativeCreatedAt);
            }
        }

        public string Title => _sst.Title;
        public string RelativeCreatedAt => GetRelativeAge();
        public bool IsSecureInstallation => _sst.IsSecureInstallation;
        public string SyncStatus
        {
            get
            {
                // Any status not listed yields an empty string, which OwnSearchTerms treats as
                // having no label.
                switch (_sst.SyncStatus)
                {
                    case LocationSyncStatus.SyncDownRequired:
                        return "Sync required";
                    case LocationSyncStatus.SyncUpNeeded:
                        return "Sync pending";
                    case LocationSyncStatus.Synced:
                        return "Sync successful";
                    case LocationSyncStatus.SyncDisabled:
                        return "Sync disabled";
                    default:
                        return "";
                }
            }
        }

        public bool SyncInProgress
        {
            get => _syncInProgress;
            set
            {
                _syncInProgress = value;
                RaisePropertyChanged(() => SyncInProgress);
            }
        }

        public string RightClickHelperMessage
        {
            get
            {
                // SyncUpNeeded has no case here, so like Synced it falls to the empty default.
                switch (_sst.SyncStatus)
                {
                    case LocationSyncStatus.SyncDownRequired:
                        return "(Right-click to share or only sync)";
                    case LocationSyncStatus.SyncDisabled:
                        return "(Right-click and select sync to enable)";
                    case LocationSyncStatus.Synced:
                    default:
                        return "";
                }
            }
        }

        public override IEnumerable<string> OwnSearchTerms
        {
            get
            {
                // Because this is a set, a title equal to a generated label such as "Open" appears
                // only once.
                var props = new HashSet<string>();
                if (_sst.Title != null)
                {
                    props.Add(_sst.Title);
                }
                else
                {
                    // A null title is replaced on the record itself, so Title and later searches
                    // see the placeholder; this call's set gets no title entry.
                    _sst.Title = "Unnamed";
                }

                if (this.SyncStatus != "")
                {
                    props.Add(SyncStatus);
                }
                props.Add(_sst.IsSecureInstallation ? "Secured" : "Open");
                props.Add(_sst.IsActive ? "Active" : "Inactive");

                return props;
            }
        }

        public string GetRelativeAge()
        {
            var deltaCreatedAt = (DateTime.UtcNow.Subtract(_sst.CreatedAt));
            var deltaMins = deltaCreatedAt.TotalMinutes;
            // Maps thresholds in minutes to messages that are built only when chosen. The sorted
            // list keeps its keys ascending, so the first key above the age selects the smallest
            // band that fits. Keys must stay distinct, because Add throws on a duplicate.
            SortedList<double, Func<string>> additionalAndTimes = new SortedList<double, Func<string>>();

            // Check the recent times
            additionalAndTimes.Add(0.75, () => "Created less than a minute ago");
            additionalAndTimes.Add(1.5, () => "Created about a minute ago");
            additionalAndTimes.Add(45, () => string.Format("Created {0} minutes ago", Math.Round(deltaMins)));
            additionalAndTimes.Add(90, () => "Created about an hour ago");
            additionalAndTimes.Add(1440, () => string.Format("Created {0} hours ago", Math.Round(Math.Abs(deltaCreatedAt.TotalHours))));
            additionalAndTimes.Add(2880, () => "Created yesterday");
            additionalAndTimes.Add(43200, () => "Created on " + _sst.CreatedAt.ToShortDateString());
            additionalAndTimes.Add(86400, () => "Created on " + _sst.CreatedAt.ToShortDateString());
            additionalAndTimes.Add(525600, () => "Created on " + _sst.CreatedAt.ToShortDateString());
            additionalAndTimes.Add(1051200, () => "Created on " + _sst.CreatedAt.ToShortDateString());
            // This catch-all key means First always finds a match for any finite age.
            additionalAndTimes.Add(double.MaxValue, () => "Created on " + _sst.CreatedAt.ToShortDateString());

            // For example, an age of 100 minutes passes 0.75, 1.5, 45 and 90 and stops at 1440,
            // giving "Created 2 hours ago". A creation time in the future gives a negative age and
            // so the "less than a minute" text.
            return additionalAndTimes.First(kvp => deltaMins < kvp.Key).Value.Invoke();
        }

        /// <summary>
        /// Used when the held record was changed in place rather than replaced; unlike the Location
        /// setter, it does not re-announce Title, IsSecureInstallation or RelativeCreatedAt.
        /// </summary>
        public void NotifyLocationChanged()
        {
            RaisePropertyChanged(() => Location);
            RaisePropertyChanged(() => SyncStatus);
            RaisePropertyChanged(() => RightClickHelperMessage);
        }

        public override bool UsesArrow => false;

        public InstallationTreeItem(LocationMetaData sst, FilterableTreeItem proj, ApplicationService runner, IMessenger messenger)
            : base(proj, false)
        {
            _commandRunner = runner;
            _sst = sst;
            _messenger = messenger;

            _selectLocationCommand = new RelayCommand(
                obj =>
                {
                    OnActivated();
                });

            // Sync-now uses the share command's enablement check, so both commands are disabled
            // while the command queue is busy.
            _syncNowCommand = new RelayCommand(
                obj =>
                {
                    OnSyncNow();
                }, 
                obj =>
                {
                    return ShareInstallCommandCanExecute();
                });

            _shareInstallCommand = new RelayCommand(
                obj =>
                {
                    OnShareInstallAction();
                },
                obj =>
                {
                    return ShareInstallCommandCanExecute();
                });
        }

        private void OnActivated()
        {
            // Clicks are ignored while the wait cursor override is active, so a selection cannot
            // start during a busy operation.
            if (LocationSelected != null && Mouse.OverrideCursor != Cursors.Wait)
            {
                LocationSelected(this);
            }
        }

        private void OnSyncNow()
        {
            if (SyncRequested != null)
            {
                SyncRequested(this);
            }
        }

        private void OnShareInstallAction()
        {
            _messenger.Send(new MessageDefinitions.ViewModelMessage
            {
                ViewModel = new ShareInstallViewModel(_messenger, _sst, _commandRunner)
            });
        }

        private bool ShareInstallCommandCanExecute()
        {
            return _commandRunner.IsCommandQueueEmpty(false);
        }
    }
}
