/*
 * Shows a scene state as a tree leaf whose display name is its descriptors joined with commas, and
 * keeps a list of SceneDescriptorViewModel entries for editing them. The list is rebuilt from the
 * SceneStateWrapper when the item's selection changes, when a descriptor is added through
 * AddDescriptorCommand, and when a SceneStateMessage arrives for the same scene state, each
 * rebuild passing a selection flag to the new entries. The constructor registers the item with the
 * messenger, so it receives those messages from then on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.MockUp.UI;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller;
using Oblania.Data.Entities;


namespace Oblania.MockUp.Modules.Common
{
    public class TagTreeItem : FilterableTreeItem
    {
        private SceneStateWrapper _cachedSceneState;
        private ICommand _Add;
        private ICommand _ThirdPartyEdit;
        private List<SceneDescriptorViewModel> _DescriptorsCollection;
        private string _newDescriptor;
        private string _subHeader;
        private readonly IMessenger _messaging;
        private readonly IDialogService2 _query;
        private readonly AppContext _appContext;

        public SceneStateWrapper SceneState { get { return _cachedSceneState; } }
        public string DescriptorText
        {
            get
            {
                // Joins with a leading separator and then trims it: descriptors "red" and "wet"
                // give ", red, wet", then " red, wet", then "red, wet"; no descriptors give an
                // empty string.
                string result = "";
                foreach (string line in _cachedSceneState.ToSceneState().Descriptors)
                {
                    result += ", " + line;
                }
                result = result.TrimStart(new[] { ',' });
                return result.TrimStart();
            }
        }
        /// <summary>
        /// The descriptors of the scene state, or a single blank entry when there are none
        /// </summary>
        public List<SceneDescriptorViewModel> Descriptors
        {
            get
            {
                // The placeholder entry is built anew on each read and never stored, and it is
                // created with the selection flag false.
                return (_DescriptorsCollection.Count() == 0) ? 
                    new List<SceneDescriptorViewModel>() { new SceneDescriptorViewModel("     ", this.SceneState.ToSceneState(), _messaging, false) } : 
                    _DescriptorsCollection;
            }
            set { _DescriptorsCollection = value; }
        }
        /// <summary>
        /// The text of a new descriptor to be added to the scene state.
        /// </summary>
        public string NewDescriptor
        {
            get { return _newDescriptor; }
            set { _newDescriptor = value; }
        }
        public override string DisplayName
        {
            get
            {
                // Same joining as DescriptorText: leading comma and space are trimmed from the ",
                // a, b" form.
                string disp = "";
                foreach (string line in _cachedSceneState.ToSceneState().Descriptors)
                {
                    disp += ", " + line;
                }
                disp = disp.TrimStart(new[] {','});
                return disp.TrimStart();
            }
            // Ignores the value; the name always comes from the scene state.
            set { }
        }
        public bool Enabled
        {
            // Reads straight from the scene state, false when there is none.
            get { return (this.SceneState == null) ? false : this.SceneState.IsEnabled; }
            set
            {
                // The value is not stored; it is only compared with the scene state's IsEnabled,
                // and status changes are raised when they differ.
                if ((this.SceneState == null && value != false) || (this.SceneState != null && value != this.SceneState.IsEnabled))
                {
                    RaiseStatusChanged();
                }
                RaisePropertyChanged(() => Enabled);
            }
        }
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                // Rebuilds the entries with the new selection flag before the base stores the
                // value, and only when the selection actually changes.
                if (IsSelected != value)
                {
                    RefreshDescriptorsAndNotify(value);
                }
                base.IsSelected = value;
            }
        }
        public override bool IsEditable
        {
            // Always false; the setter ignores the value.
            get { return false; }
            set { }
        }
        public string SubHeader
        {
            get { return _subHeader; }
            set
            { _subHeader = value; }
        }
        public bool ShowCheckBox
        {
            get
            {
                return false;
            }
        }
        public override bool UsesArrow
        {
            get
            {
                return false;
            }
        }

        public static string DefaultHeader { get { return "Scene State"; } }
        public ICommand AddDescriptorCommand
        {
            get { return _Add; }
        }
        public ICommand ThirdPartyEdit
        {
            get { return _ThirdPartyEdit; }
        }
        public TagTreeItem(IMessenger messaging, IDialogService2 query, AppContext context, FilterableTreeItem parent, SceneStateWrapper scene, bool showCheckBox = true)
            : base(parent, false)
        {
            _DescriptorsCollection = new List<SceneDescriptorViewModel>();
            _cachedSceneState = scene;
            _query = query;
            _appContext = context;
            _messaging = messaging;
            SubHeader = "Scene State";
            RefreshDescriptors(false);
            // AddDescriptorCommand runs AddDescriptor through ExecuteAddDescriptor.
            _Add = new RelayCommand(ExecuteAddDescriptor);
            // Registration comes after the state, messenger and entries are set, since the handler
            // reads the scene state and rebuilds entries.
            _messaging.Register<MessageDefinitions.SceneStateMessage>(this, OnSceneStateMessage);
        }
        /// <summary>
        /// Adds the text of NewDescriptor as a descriptor of the scene state.
        /// </summary>
        public void AddDescriptor()
        {
            // A whitespace-only value passes this check and reaches SceneState.AddDescriptor as an
            // empty string after trimming.
            if (NewDescriptor != "" && NewDescriptor != null)
            {
                NewDescriptor = NewDescriptor.Trim();
                SceneState.AddDescriptor(NewDescriptor);
                // Entries are rebuilt with the selection flag true regardless of IsSelected.
                RefreshDescriptors(true);
                RaisePropertyChanged(() => Descriptors);
                // Clearing and notifying empties any bound input for the next descriptor.
                NewDescriptor = "";
                RaisePropertyChanged(() => NewDescriptor);
            }
        }
        /// <summary>
        /// Refreshes the descriptors when the message concerns the scene state of this item
        /// </summary>
        private void OnSceneStateMessage(MessageDefinitions.SceneStateMessage message)
        {
            // The unwrapped state is compared with == to the message's state; messages about other
            // scene states are ignored.
            if (_cachedSceneState.ToSceneState() == message.State)
            {
                // Keeps the current selection flag in the rebuilt entries.
                RefreshDescriptors(IsSelected);
                RaisePropertyChanged(() => Descriptors);
            }
        }
        /// <summary>
        /// Rebuilds the descriptor list from the scene state
        /// </summary>
        private void RefreshDescriptors(bool isSelected = false)
        {
            // Replaces the list without notifying; callers raise the Descriptors change
            // themselves.
            _DescriptorsCollection = new List<SceneDescriptorViewModel>();
            foreach (string line in SceneState.Descriptors)
            {
                // Each entry gets the unwrapped scene state and the messenger along with its line.
                _DescriptorsCollection.Add(new SceneDescriptorViewModel(line, SceneState.ToSceneState(), _messaging, isSelected));
            }
        }
        /// <summary>
        /// Rebuilds the descriptor list and notifies that it changed
        /// </summary>
        /// <param name="isSelected"></param>
        private void RefreshDescriptorsAndNotify(bool isSelected)
        {
            RefreshDescriptors(isSelected);
            RaisePropertyChanged(() => Descriptors);
        }
        private void ExecuteAddDescriptor(Object parameter)
        {
            // The command parameter is ignored.
            AddDescriptor();
        }
    }
}
