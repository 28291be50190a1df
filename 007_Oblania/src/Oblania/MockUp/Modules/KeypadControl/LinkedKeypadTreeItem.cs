/*
 * Represents one keypad in a tree as a row where the user sets how it links to a second, currently
 * selected keypad (the target). The constructor works out which link choices are allowed, and
 * which one is current, from the two keypads' master, primary and link-state relations. It writes
 * the backing field directly, so no update runs during construction. After that, each assignment
 * to SelectedLinkState rewrites those relations on the entity objects and clears triggers copied
 * across the old link. It may also ask through the messenger whether to override existing content,
 * and then raises StateChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.Types;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Modules.KeypadControl
{
    public class LinkedKeypadTreeItem : FilterableTreeItem, IViewModel
    {
        /// <summary>
        /// Raised after a link-state change has been applied, including after any override prompt
        /// has been answered, so listeners see the final relations.
        /// </summary>
        public event Action StateChanged;

        private readonly Oblania.Data.Entities.Keypad _Keypad;
        public Oblania.Data.Entities.Keypad ItemKeypad
        {
            get
            {
                return _Keypad;
            }
        }

        /// <summary>
        /// The selected keypad that every choice in this row is measured against; it becomes the
        /// master for Child and the primary for Mirrored or Cascaded.
        /// </summary>
        private readonly Oblania.Data.Entities.Keypad _ParentKeypad;
        public Oblania.Data.Entities.Keypad TargetKeypad
        {
            get
            {
                return _ParentKeypad;
            }
        }

        private readonly IMessenger _Messenger;

        /// <summary>
        /// False when the row shows a state the user may not change here, such as Descendant,
        /// Ancestor, Primary, or a mirror or cascade whose primary is another keypad.
        /// </summary>
        private bool _IsStateChangeEnabled;

        private string _SelectedLinkState;
        private ObservableCollection<string> _AvailableLinkStates = new ObservableCollection<string>();

        public override string DisplayName 
        { 
            get 
            { 
                return _Keypad.Name; 
            }
            // Assignments are ignored; the name always comes from the keypad entity.
            set
            {}
        }

        public override bool IsEditable
        {
            get
            {
                return false;
            }
            set
            {}
        }

        public bool IsStateChangeEnabled 
        {
            get
            {
                return _IsStateChangeEnabled;
            }
            set
            {
                _IsStateChangeEnabled = value;
                this.RaisePropertyChanged(() => IsStateChangeEnabled);
            }
        }

        public string SelectedLinkState
        {
            get
            {
                return _SelectedLinkState;
            }
            // Every assignment, even of the current value, re-runs _UpdateLocationKeypadChildren
            // and so rewrites the entity links; the constructor sets the backing field instead to
            // avoid that.
            set
            {
                _SelectedLinkState = value;
                this.RaisePropertyChanged(() => SelectedLinkState);
                _UpdateLocationKeypadChildren();
            }
        }

        public ObservableCollection<string> AvailableLinkStates
        {
            get
            {
                return _AvailableLinkStates;
            }
            set
            {
                _AvailableLinkStates = value;
                this.RaisePropertyChanged(() => AvailableLinkStates);
            }
        }

        /// <summary>
        /// Collects name, serial number and sub-header for filtering. A null name is left out on
        /// that call but replaced on the entity with a placeholder, so later calls include it. A
        /// null SubHeader throws, so SubHeader must be set first, as the constructor does.
        /// </summary>
        public override IEnumerable<string> OwnSearchTerms
        {
            get
            {
                var propertyList = new HashSet<string>();
                if (_Keypad.Name != null)
                {
                    propertyList.Add(_Keypad.Name);
                }
                else _Keypad.Name = "Default No Name";

                if (_Keypad.SerialNumber != null)
                {
                    propertyList.Add(_Keypad.SerialNumber);
                }

                if (this.SubHeader != null)
                {
                    propertyList.Add(this.SubHeader);
                }
                else throw new Exception("display type is null");

                return propertyList;
            }
        }

        public LinkedKeypadTreeItem(IMessenger messanger, Oblania.Data.Entities.Keypad pKeypad, Oblania.Data.Entities.Keypad keypad)
            : base(null, false)
        {
            _Messenger = messanger;
            _Keypad = pKeypad;
            _ParentKeypad = keypad;

            _IsStateChangeEnabled = true;
            // Set before the choice list is built and read later by OwnSearchTerms.
            this.SubHeader = _Keypad.GetDeviceTypeText();
            _PopulateLinkStateSettings();
        }

        public async Task RefreshAsync()
        {
        }

        /// <summary>
        /// Demotes a keypad marked Primary when no keypad in its location names it as
        /// PrimaryKeypad, so a stale Primary flag does not remove the Mirrored and Cascaded choices
        /// in the switch below.
        /// </summary>
        private void _RemoveFalseLocationKeypad()
        {
            if (_Keypad.LinkState == Keypad.KeypadLinkState.Primary
                    && _Keypad.Location != null
                    && !_Keypad.Location.Keypads.Where(e => e.PrimaryKeypad == _Keypad).Any())
            {
                _Keypad.LinkState = Keypad.KeypadLinkState.None;
            }
        }

        /// <summary>
        /// Checks run in order and the first match returns: child of the target, descendant of it,
        /// ancestor of it, then the keypad's own LinkState. For example, take a keypad with no
        /// master that is master of no keypad and is Mirrored with the target as its primary. It
        /// ends with Not Linked, Mirrored and Cascaded (plus Child when the location has a
        /// display), with Mirrored selected and editable.
        /// </summary>
        private void _PopulateLinkStateSettings()
        {
            AvailableLinkStates.Clear();
            AvailableLinkStates.Add("Not Linked");
            AvailableLinkStates.Add("Mirrored");
            AvailableLinkStates.Add("Cascaded");

            if (_Keypad.Location != null && LocationRules.HasADisplay(_Keypad.Location))
            {
                if (_Keypad.MasterKeypad == null || _Keypad.MasterKeypad == _ParentKeypad)
                {
                    AvailableLinkStates.Add("Child");
                }
            }

            // Only provisioned keypads count as children when deciding whether this keypad is
            // already a master.
            if (//This keypad already has a master keypad somewhere in the location
                (_Keypad.MasterKeypad != null && _Keypad.MasterKeypad != _ParentKeypad)
                //or this keypad is already the master of another keypad in the location
                || (_Keypad.Location != null && _Keypad.Location.Keypads.Where(e => e.IsProvisioned && e.MasterKeypad == _Keypad).Any()))
            {
                AvailableLinkStates.Remove("Mirrored");
                AvailableLinkStates.Remove("Cascaded");
            }

            // Runs before the branches below so they see the corrected LinkState.
            _RemoveFalseLocationKeypad();

            // A child of the target keeps Child selected; if it is also a Primary, peer linking is
            // taken off its choices.
            if (_Keypad.MasterKeypad == _ParentKeypad)
            {
                //The keypad is a slave of the currently selected keypad
                if (_Keypad.LinkState == Keypad.KeypadLinkState.Primary)
                {
                    AvailableLinkStates.Remove("Mirrored");
                    AvailableLinkStates.Remove("Cascaded");
                }

                _SelectedLinkState = "Child";
                this.IsStateChangeEnabled = true;
                return;
            }
            // Descendant and Ancestor are added to the list only in these branches, so the forced
            // selection has a matching entry while editing is disabled.
            if (_Keypad.IsDescendantOf(_ParentKeypad))
            {
                //The keypad is a descendant of the currently selected keypad and cannot be linked directly
                AvailableLinkStates.Add("Descendant");
                _SelectedLinkState = "Descendant";
                this.IsStateChangeEnabled = false;
                return;
            }
            if (_ParentKeypad.IsDescendantOf(_Keypad))
            {
                //The currently selected keypad is a descendant of this keypad and cannot be linked directly
                AvailableLinkStates.Add("Ancestor");
                IsStateChangeEnabled = false;
                _SelectedLinkState = "Ancestor";
                return;
            }

            // Reached only when neither keypad is the other's child or descendant.
            switch (_Keypad.LinkState)
            {
                case Keypad.KeypadLinkState.None:
                    IsStateChangeEnabled = true;
                    _SelectedLinkState = "Not Linked";
                    break;

                case Keypad.KeypadLinkState.Mirrored:
                    _SelectedLinkState = "Mirrored";
                    //Only the primary of this keypad can remove the link
                    if (_ParentKeypad.Equals(_Keypad.PrimaryKeypad))
                    {
                        IsStateChangeEnabled = true;
                    }
                    else
                    {
                        IsStateChangeEnabled = false;
                    }
                    break;

                case Keypad.KeypadLinkState.Cascaded:
                    _SelectedLinkState = "Cascaded";

                    //Only the primary of this keypad can remove the link
                    if (_ParentKeypad.Equals(_Keypad.PrimaryKeypad))
                    {
                        IsStateChangeEnabled = true;
                    }
                    else
                    {
                        IsStateChangeEnabled = false;
                    }
                    break;

                case Keypad.KeypadLinkState.Primary:
                    AvailableLinkStates.Remove("Mirrored");
                    AvailableLinkStates.Remove("Cascaded");

                    // When this keypad is the target's own primary, the row shows a read-only
                    // Primary; any other Primary keypad is offered to the target as Not Linked.
                    if (_Keypad == _ParentKeypad.PrimaryKeypad)
                    {
                        AvailableLinkStates.Add("Primary");
                        _SelectedLinkState = "Primary";
                        IsStateChangeEnabled = false;
                    }
                    else
                    {
                        _SelectedLinkState = "Not Linked";
                        IsStateChangeEnabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the given triggers' copied settings from the keypad, all its descendants, and
        /// every provisioned keypad cascaded from it. Expects pKeypad.Location to be set.
        /// </summary>
        private void _ClearCopiedTriggerSettingsRecursively(Keypad pKeypad, IEnumerable<KeypadTrigger> pTriggers)
        {
            foreach (var trigger in pKeypad.GetDescendantKeypads())
            {
                trigger.ClearCopiedTriggerSettings(pTriggers);
            }
            pKeypad.ClearCopiedTriggerSettings(pTriggers);

            foreach (var cascaded in pKeypad.Location.Keypads.Where(e => e.IsProvisioned && e.PrimaryKeypad == pKeypad && e.LinkState == Keypad.KeypadLinkState.Cascaded))
            {
                cascaded.ClearCopiedTriggerSettings(pTriggers);
            }
        }

        /// <summary>
        /// Applies SelectedLinkState to the entities. Because it is async void, the setter returns
        /// at the first await on the override prompt. The remaining writes and StateChanged happen
        /// only after the user answers.
        /// </summary>
        private async void _UpdateLocationKeypadChildren()
        {
            switch (SelectedLinkState)
            {
                case "Child":
                    {
                        // A mirror or cascade to the target is dropped first, so the keypad is not
                        // both a peer and a child of it.
                        if (_Keypad.PrimaryKeypad == _ParentKeypad)
                        {
                            _Keypad.LinkState = Keypad.KeypadLinkState.None;
                            _Keypad.PrimaryKeypad = null;
                        }
                        _Keypad.MasterKeypad = _ParentKeypad;
                        // CopySettingsFromParent(true) is used only when the user confirms
                        // overriding existing custom content; otherwise false is passed.
                        if (_Keypad.HasCustomContent())
                        {
                            var result = await _ConfirmContentOverride();
                            if (result)
                            {
                                _Keypad.CopySettingsFromParent(true);
                            }
                            else
                            {
                                _Keypad.CopySettingsFromParent(false);
                            }
                        }
                        else
                        {
                            _Keypad.CopySettingsFromParent(false);
                        }
                    }
                    break;

                case "Not Linked":
                    {
                        // Unlinking a child clears the target's peer and ancestor triggers from
                        // this keypad and its subtree.
                        if (_Keypad.MasterKeypad == _ParentKeypad)
                        {
                            _Keypad.MasterKeypad = null;
                            _ClearCopiedTriggerSettingsRecursively(_Keypad, _ParentKeypad.GetAllPeerAndAncestorTriggers());
                        }
                        else if (_Keypad.PrimaryKeypad != null)
                        {
                            // The primary is captured before the link is cleared, since each side
                            // needs the other's triggers removed.
                            var pKeypad = _Keypad.PrimaryKeypad;

                            _Keypad.PrimaryKeypad = null;
                            _Keypad.LinkState = Keypad.KeypadLinkState.None;

                            _ClearCopiedTriggerSettingsRecursively(_Keypad, pKeypad.GetAllPeerAndAncestorTriggers());
                            _ClearCopiedTriggerSettingsRecursively(pKeypad, _Keypad.GetAllPeerAndAncestorTriggers());


                            // The old primary stays Primary while any other provisioned keypad
                            // still references it. For example, with two mirrors, unlinking one
                            // leaves it Primary and unlinking the last resets it to None.
                            if (!_Keypad.Location.Keypads.Where(e => e.IsProvisioned && e != _Keypad && e.PrimaryKeypad == pKeypad).Any())
                            {
                                pKeypad.LinkState = Keypad.KeypadLinkState.None;
                            }

                        }
                        break;
                    }

                case "Mirrored":
                    _Keypad.LinkState = Keypad.KeypadLinkState.Mirrored;
                    _Keypad.PrimaryKeypad = _ParentKeypad;
                    _ClearCopiedTriggerSettingsRecursively(_Keypad, _Keypad.PrimaryKeypad.GetAllPeerAndAncestorTriggers());
                    // The primary loses settings copied from this keypad's assigned button
                    // triggers, just as this keypad loses those copied from the primary's side.
                    _ClearCopiedTriggerSettingsRecursively(_Keypad.PrimaryKeypad, _Keypad.Buttons.Where(e => e.Trigger != null).Select(e => e.Trigger));


                    // Promotes the target to Primary only if it is not one already, resetting its
                    // PrimaryKeypadId to Guid.Empty.
                    if (_ParentKeypad.LinkState != Keypad.KeypadLinkState.Primary)
                    {
                        _ParentKeypad.LinkState = Keypad.KeypadLinkState.Primary;
                        _ParentKeypad.PrimaryKeypadId = Guid.Empty;
                    }
                        
                    // The master link to the target is not kept once the keypad is peer-linked to
                    // it.
                    if(_Keypad.MasterKeypad == _ParentKeypad)
                    {
                        _Keypad.MasterKeypad = null;
                    }
                    break;

                case "Cascaded":
                    _Keypad.LinkState = Keypad.KeypadLinkState.Cascaded;
                    _Keypad.PrimaryKeypad = _ParentKeypad;

                    if (_ParentKeypad.LinkState != Keypad.KeypadLinkState.Primary)
                    {
                        _ParentKeypad.LinkState = Keypad.KeypadLinkState.Primary;
                        _ParentKeypad.PrimaryKeypadId = Guid.Empty;
                    }

                    // Unlike Mirrored, copied triggers are cleared here only when a former child
                    // relation to the target is broken.
                    if (_Keypad.MasterKeypad == _ParentKeypad)
                    {
                        _Keypad.MasterKeypad = null;
                        _ClearCopiedTriggerSettingsRecursively(_Keypad, _ParentKeypad.GetAllPeerAndAncestorTriggers());
                    }

                    // Content is copied only when GetDirectParentKeypad returns a keypad.
                    if (_Keypad.GetDirectParentKeypad() != null)
                    {
                        if (_Keypad.HasCustomContent())
                        {
                            var response = await _ConfirmContentOverride();
                            if (response)
                            {
                                _Keypad.CopySettingsFromParent(true);

                            }
                            else
                            {
                                _Keypad.CopySettingsFromParent(false);
                            }
                        }
                        else
                        {
                            _Keypad.CopySettingsFromParent(false);
                        }
                    }
                    break;
            }

            _InvokeStateChanged();
        }

        /// <summary>
        /// Returns false without prompting when there is no direct parent. Otherwise it shows the
        /// dialog through the messenger and returns true only for an Acknowledged result.
        /// </summary>
        private async Task<bool> _ConfirmContentOverride()
        {
            var parentKeypad = _Keypad.GetDirectParentKeypad();
            if (parentKeypad == null)
            {
                return false;
            }

            var confirmationVM = new OperationErrorViewModel
            (
                "Override existing content?",
                "Would you like to override the currently assigned content with the content from " +
                parentKeypad.Name + "?",
                "This step cannot be undone.",
                "Override",
                "Keep Content",
                _Messenger
            );
            var choice = await confirmationVM.AwaitOperationAsync();
            return choice == ConfirmationResult.Acknowledged;
        }

        private void _InvokeStateChanged()
        {
            // Copying the delegate to a local avoids a null call if the last handler unsubscribes
            // between the check and the invocation.
            var action = StateChanged;
            if (action != null)
            {
                action();
            }
        }
    }
}
