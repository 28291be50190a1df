/*
 * Holds the state behind a details panel for the current tree selection: the selected items, a
 * header and subheader, and those entries of a fixed list of Detail objects that apply to the
 * selection. InitializeAsync must run first, because it builds that list and the add-descriptor
 * command and subscribes to device-update messages. Each such message re-runs Refresh with the
 * current items. Refresh copies the selection, sets the header and filters the details through
 * each one's IsApplicableTo, which may also fill that detail's Value. Cleanup drops the
 * subscription. Detail is the shared base: a fixed label, a change-notifying value, and
 * applicability that defaults to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using System.Windows.Input;

using System.ComponentModel;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using System.Windows;
using Oblania.Utils;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class DetailsViewModel : ViewModelBase, IViewModel
    {

        /// <summary>
        /// Returns null until InitializeAsync has created the command.
        /// </summary>
        public ICommand AddDescriptorCommand
        {
            get { return addDescriptorCommand; }
        }

        private readonly IMessenger messenger;
        private readonly IDialogService2 dialogService;

        private readonly AppContext appContext;

        private IEnumerable<FilterableTreeItem> items;
        /// <summary>
        /// Reports 0 while items is null; otherwise it enumerates the whole sequence on each read.
        /// </summary>
        public int Count
        {
            get
            {
                if (items == null)
                {
                    return 0;
                }

                return items.Count();
            }
        }
        public IEnumerable<FilterableTreeItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                // Count is derived from items, so the setter raises a change for Count as well as
                // for Items.
                items = value;
                RaisePropertyChanged(() => Items);
                RaisePropertyChanged(() => Count);
            }
        }

        /// <summary>
        /// Null until LoadDetails runs. Refresh reads it, so Refresh must not run before
        /// InitializeAsync.
        /// </summary>
        private List<Detail> allDetails;

        private IEnumerable<Detail> details = null;
        public IEnumerable<Detail> Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
                RaisePropertyChanged(() => Details);
            }
        }

        private string header = null;
        public string Header
        {
            get
            {
                return header;
            }
            set
            {
                if (value != header)
                {
                    header = value;
                    RaisePropertyChanged(() => Header);
                }
            }
        }

        private string subHeader = null;
        public string SubHeader
        {
            get
            {
                // Whitespace-only text reads as empty, so a stored "  " is shown as "".
                if (!string.IsNullOrWhiteSpace(subHeader))
                {
                    return subHeader;
                }

                return "";
            }
            set
            {
                if (value != subHeader)
                {
                    subHeader = value;
                    RaisePropertyChanged(() => SubHeader);
                }
            }
        }

        private string pendingDescriptor = null;
        public string PendingDescriptor
        {
            get
            {
                return pendingDescriptor;
            }
            set
            {
                pendingDescriptor = value;
                RaisePropertyChanged(() => PendingDescriptor);
            }
        }

        /// <summary>
        /// True only when exactly one item is selected and that item is a GroupTreeItem. Nothing
        /// raises a change for this when items is set; Refresh raises it at its end.
        /// </summary>
        public bool GroupSelected
        {
            get
            {
                if (items != null &&
                    items.Count() == 1)
                {
                    FilterableTreeItem item = items.FirstOrDefault();
                    if (item != null)
                    {
                        if (item is GroupTreeItem)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        private ICommand addDescriptorCommand;

        public DetailsViewModel(IMessenger messenger, AppContext project, IDialogService2 dialogService)
        {
            this.messenger = messenger;
            appContext = project;
            this.dialogService = dialogService;

            header = "";
            subHeader = "";

            // Starting with empty collections lets Count, Header and GroupSelected read cleanly
            // before the first Refresh.
            items = new List<FilterableTreeItem>();
            details = new List<Detail>();
        }

        /// <summary>
        /// The method contains no await, so it runs to completion synchronously. The details are
        /// loaded before the message registration, so a DeviceUpdatedMessage can never reach
        /// Refresh while allDetails is still null.
        /// </summary>
        public async Task InitializeAsync()
        {
            LoadDetails();
            addDescriptorCommand = new RelayCommand(ExecuteAddDescriptor);
            messenger.Register<MessageDefinitions.DeviceUpdatedMessage>(this, ObjectsChangedAlert);
        }

        public override void Cleanup()
        {
            messenger.Unregister<MessageDefinitions.DeviceUpdatedMessage>(this, ObjectsChangedAlert);
            base.Cleanup();
        }

        private void LoadDetails()
        {
            // Where keeps list order, so Details lists the matching entries in this order, and
            // AddGroupDescriptor depends on the group-descriptor detail staying at index 0.
            allDetails = new List<Detail>{
                new GroupDescriptorsDetail(messenger, dialogService),
                new SerialNumberDetail(),
                new RadioFirmwareDetail(),
                new CpuFirmwareDetail(),
                new LinearFirmwareDetail(),
                new NetworkChannelDetail(),
                new ParentSatelliteDetail(),
                new ParentHubDetail(appContext),
                new ServiceDetail(appContext),
                new ProfileDetail(),
                new ChannelsDetail(),
                new PortsDetail(),
                new GroupsDetail()
            };
        }

        private void ObjectsChangedAlert(MessageDefinitions.DeviceUpdatedMessage message)
        {
            // The message content is ignored; the current selection is re-evaluated so each detail
            // can pick up changed device data.
            Refresh(items);
        }

        /// <summary>
        /// If exactly one item is selected, which is a group, add the pending descriptor to the group
        /// </summary>
        public void AddGroupDescriptor()
        {
            if (items != null &&
                    items.Count() == 1)
            {
                FilterableTreeItem item = items.FirstOrDefault();
                if (item != null)
                {
                    if (item is GroupTreeItem && !string.IsNullOrEmpty(PendingDescriptor))
                    {
                        // Commas are stripped before the descriptor is stored, so "a,b" is added
                        // as "ab". The text is then cleared, which raises a change for
                        // PendingDescriptor each time. An empty or null descriptor adds nothing.
                        PendingDescriptor = PendingDescriptor.Replace(",", string.Empty);
                        (item as GroupTreeItem).Group.AddDescriptor(PendingDescriptor);
                        PendingDescriptor = "";
                        // Index 0 is the first entry in LoadDetails, so reordering that list
                        // changes which detail this call re-evaluates. The boolean result is
                        // discarded; only the side effects of IsApplicableTo run here.
                        allDetails[0].IsApplicableTo(items);
                    }
                }
            }
        }


        public virtual void Refresh(IEnumerable<FilterableTreeItem> selectedItems)
        {

            // The selection is copied into a new list, and a null selection becomes an empty one.
            // In that case the header below reads "0 Items Selected".
            Items = selectedItems != null ? selectedItems.ToList() : new List<FilterableTreeItem>();
            // The Where is deferred. IsApplicableTo, and any Value it sets, runs each time a
            // consumer enumerates Details, not at this line, and it sees whatever Items holds at
            // that moment.
            Details = allDetails.Where(WhereCatch);

            if (items.Count() == 1)
            {
                FilterableTreeItem item = items.FirstOrDefault();
                if (item != null)
                {
                    Header = item.DisplayName;
                    SubHeader = item.SubHeader;
                }
                else
                {
                    Header = "";
                    SubHeader = "";
                }
            }
            else
            {
                // With three items selected the header reads "3 Items Selected".
                Header = items.Count() + " Items Selected";
                SubHeader = "";
            }

            // GroupSelected depends on items but has no setter, so its change has to be raised
            // here.
            RaisePropertyChanged(() => GroupSelected);
        }

        private void ExecuteAddDescriptor(object parameter)
        {
            AddGroupDescriptor();
        }

        /// <summary>
        /// Reads Items when the filter runs, not when Refresh assigned Details.
        /// </summary>
        private bool WhereCatch(Detail d)
        {
            return d.IsApplicableTo(Items);
        }
    }

    /// <summary>
    /// A labelled value row. Subclasses decide whether they apply to a selection by overriding
    /// IsApplicableTo, and they may set Value while doing so.
    /// </summary>
    public class Detail : ViewModelBase
    {
        private string label = null;
        public string Label
        {
            get
            {
                return label;
            }
        }

        private string detailValue;
        public string Value
        {
            get
            {
                return detailValue;
            }
            set
            {
                // Raises a change only when the text actually differs.
                if (value != detailValue)
                {
                    detailValue = value;
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public Detail(string label)
        {
            this.label = label;
        }

        /// <summary>
        /// The base applies to every selection, including null or empty ones.
        /// </summary>
        public virtual bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
        {
            return true;
        }
    }
}
