/*
 * Shows the descriptors of one selected group both as a comma-joined value and as a list of
 * DescriptorItem view models, each raising an event back to this detail when its remove command
 * runs. IsApplicableTo must run first, because it sets the group that adding and removing act on
 * and rebuilds the item list. Adding and removing change the group directly and may first ask the
 * user to confirm when the descriptor is used for scenes. They then send a GroupRemovedMessage
 * tagged with this detail so listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using GalaSoft.MvvmLight.Messaging;


namespace Oblania.MockUp.Modules.Organization
{
    /// <summary>
    /// Displays a list of descriptors, and allows the user to add/remove descriptors.
    /// </summary>
    public class GroupDescriptorsDetail : Detail
    {
        private ICommand _AddDescriptorCommand;
        private IMessenger _Messenger;
        private IDialogService2 _DialogService;
        private Oblania.Data.Entities.Group Group;
        /// <summary>
        /// While true, changing a descriptor used for scenes shows the destructive warning first.
        /// It starts true and becomes false once the user ticks the dialog's stop-warning option,
        /// so later changes skip the dialog.
        /// </summary>
        private bool StopDeleteWarning;
        private string _NewDescriptor;
        private IEnumerable<DescriptorItem> _Descriptors;

        public GroupDescriptorsDetail(IMessenger messenger, IDialogService2 dialogService)
            : base("Descriptors:")
        {
            _Messenger = messenger;
            _DialogService = dialogService;
            _AddDescriptorCommand = new RelayCommand(_ => AddDescriptor());
            StopDeleteWarning = true; 
        }

        public ICommand AddDescriptorCommand
        {
            get { return this._AddDescriptorCommand; }
        }

        public string NewDescriptor
        {
            get { return this._NewDescriptor; }
            set { this._NewDescriptor = value; }
        }

        public IEnumerable<DescriptorItem> Descriptors
        {
            get { return this._Descriptors; }
            set { this._Descriptors = value; }
        }
        public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> tree)
        {
            Value = "";
            if (tree != null && tree.Count() == 1)
            {
                FilterableTreeItem item = tree.FirstOrDefault();
                if(item != null)
                {
                    if (item is GroupTreeItem)
                    {
                        GroupTreeItem groupItem = item as GroupTreeItem;
                        this.Group = groupItem.Group;

                        // Unhooks the previous items before replacing them, so an item from an
                        // earlier selection no longer calls RemoveDescriptor here, and reselecting
                        // doesn't stack handlers.
                        if (this.Descriptors != null)
                        {
                            foreach (DescriptorItem descriptor in this.Descriptors)
                            {
                                descriptor.DescriptorRemoveRequested -= RemoveDescriptor;
                            }
                        }

                        List<DescriptorItem> descriptors = new List<DescriptorItem>();
                        foreach (String eachDescriptor in this.Group.Descriptors)
                        {
                            DescriptorItem viewModel = new DescriptorItem(eachDescriptor, this.Group, this._Messenger, this._DialogService);
                            viewModel.DescriptorRemoveRequested += RemoveDescriptor;
                            descriptors.Add(viewModel);
                        }
                        this.Descriptors = descriptors;

                        // For example, descriptors A and B give "A, B"; a group with no
                        // descriptors gives an empty string.
                        Value = string.Join(", ", this.Group.Descriptors);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing without a group or with a blank entry. It clears the entry text in every
        /// case, including when the user cancels the warning.
        /// </summary>
        private async void AddDescriptor()
        {
            if (this.Group != null)
            {
                if (!string.IsNullOrWhiteSpace(this.NewDescriptor))
                {
                    // Short-circuits: the scene check runs only while warnings are on, and the
                    // dialog appears only for a descriptor used for scenes. The change goes ahead
                    // as soon as one of the three conditions is true.
                    if (!this.StopDeleteWarning || !this.Group.Location.IsDescriptorUsedForScenes(this.NewDescriptor) || await DestructiveActionWarning())
                    {
                        this.Group.AddDescriptor(this.NewDescriptor);
                        DescriptorsChanged();
                    }
                }
            }
            this.NewDescriptor = "";
        }

        private async void RemoveDescriptor(string descriptor)
        {
            if (this.Group != null)
            {
                // Refuses to remove the last descriptor and shows an error instead, so a group
                // keeps at least one. With two descriptors, removal proceeds to the warning check.
                if (this.Group.Descriptors.Count() <= 1)
                {
                    GeneralErrorViewModel errorViewModel = await _DialogService.CreateGeneralErrorAsync("Cannot Delete Descriptor", "All groups must have at least one descriptor.", "Please add a new descriptor before deleting this one.");
                    await errorViewModel.ConfirmAsync();
                    return;
                }

                if (!this.StopDeleteWarning || !this.Group.Location.IsDescriptorUsedForScenes(descriptor) || await DestructiveActionWarning())
                {
                    this.Group.RemoveDescriptor(descriptor);
                    DescriptorsChanged();
                }
            }
        }

        private void DescriptorsChanged()
        {
            // Reuses GroupRemovedMessage for the same group, with Tag set to this detail as the
            // sender.
            _Messenger.Send(new MessageDefinitions.GroupRemovedMessage()
            {
                Group = this.Group,
                Tag = this
            });
        }

        /// <summary>
        /// Returns false when the response is Acknowledged and true for any other response. Ticking
        /// the stop-warning option turns warnings off for this detail whatever the answer.
        /// </summary>
        private async Task<bool> DestructiveActionWarning()
        {
            bool retval = true;
            DestructiveConfirmationViewModel destructiveConfirmation = await _DialogService.CreateDestructiveConfirmationAsync("Are you sure?",
                "Changing the descriptors may change the content assigned to this group and its subgroups for some scenes.", "Cancel", "Continue", true);
            ConfirmationResult response = await destructiveConfirmation.ConfirmAsync();
            if (response == ConfirmationResult.Acknowledged)
            {
                retval = false;
            }
            if (destructiveConfirmation.StopWarning)
            {
                this.StopDeleteWarning = false;
            }
            return retval;
        }
    }
}





/// <summary>
/// A simple descriptor. Requests its own removal when the button is pressed.
/// </summary>
public class DescriptorItem : ViewModelBase
{
    /// <summary>
    /// Raised with this item's descriptor text; GroupDescriptorsDetail subscribes while the item is
    /// in its list.
    /// </summary>
    public event Action<string> DescriptorRemoveRequested;

    private IMessenger _Messenger;
    private IDialogService2 _DialogService;
    private ICommand _RemoveDescriptorCommand;
    private string _Descriptor;
    private Oblania.Data.Entities.Group Group;

    public string Descriptor
    {
        get { return this._Descriptor; }
        set { this._Descriptor = value; }
    }

    public ICommand RemoveDescriptorCommand
    {
        get { return this._RemoveDescriptorCommand; }
    }

    public DescriptorItem(string descriptor, Oblania.Data.Entities.Group group, IMessenger messenger, IDialogService2 dialogService)
    {
        this._Messenger = messenger;
        this._DialogService = dialogService;
        this.Descriptor = descriptor;
        this.Group = group;
        this._RemoveDescriptorCommand = new RelayCommand(_ => RemoveDescriptor());
    }

    private async void RemoveDescriptor()
    {
        InvokeRemoveBehavior();
    }

    private void InvokeRemoveBehavior()
    {
        // Copies the delegate to a local before the null check, so an unsubscribe between the
        // check and the call can't leave a null handler.
        Action<string> handler = DescriptorRemoveRequested;
        if (handler != null)
        {
            handler(this.Descriptor);
        }
    }
}
