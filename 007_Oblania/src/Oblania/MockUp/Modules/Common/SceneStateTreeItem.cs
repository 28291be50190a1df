/*
 * Represents one group as a node in a tree where each node holds a scene-state wrapper, and nodes
 * that hold the same wrapper instance count as linked. Operations that relink nodes delete the
 * wrapper being replaced and announce it through the messenger with an origin-reply message
 * carrying the wrapper and its scene. Two commands ask for confirmation in a dialog view model,
 * then either push this node's content down to its children or pull the parent's content up into
 * this node, and finally send a flag message. Reloading rebuilds the children through the dialog
 * service's factory method and re-expands them by group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.UI;

namespace Oblania.MockUp.Modules.Common
{
	public class SceneStateTreeItem : EnhancedGroupTreeItem
	{
        /// <summary>
        /// Assigning this field directly skips the property's change notification and the Enabled
        /// reset, which SetSceneStateRecursive relies on for descendants.
        /// </summary>
        SceneStateWrapper privateSceneState;
        ICommand forceDownContent;
        ICommand replaceWithParentCommand;
        ICommand editInThirdPartyApp;
        bool privateReadOnly;
        bool privateIsBrokenLink;
        List<SceneStateTreeItem> privateUnlinkedChildren;
        /// <summary>
        /// Serves as the factory for child nodes in ReloadChildrenAsync.
        /// </summary>
        readonly IDialogService2 _sceneMgr;
        readonly AppContext _sync;
        readonly IMessenger _messenger;

        public ICommand ForceDownContent { get { return forceDownContent; } }
        public ICommand ReplaceWithParentCommand { get { return replaceWithParentCommand; } }

        public ICommand ThirdPartyEdit { get { return editInThirdPartyApp; } }

        public SceneStateWrapper SceneState 
        {
            get { return privateSceneState; }
            set
            {
                privateSceneState = value;
                // With no wrapper, Enabled's setter sees no difference from false, so this raises
                // only a property change and no StatusChanged.
                if (privateSceneState == null)
                    Enabled = false;
                RaisePropertyChanged(() => SceneState);
                RaisePropertyChanged(() => Enabled);
            }
        }

        /// <summary>
        /// Nodes are never editable, and assignments are ignored.
        /// </summary>
        public override bool IsEditable
        {
            get
            {
                return false;
            }
            set
            {
                // nop
            }
        }

        /// <summary>
        /// All four Show* flags depend on selection, so each is re-notified whenever selection
        /// changes.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;
                RaisePropertyChanged(() => ShowBrokenLink);
                RaisePropertyChanged(() => ShowConnectedLink);
                RaisePropertyChanged(() => ShowEnableToggle);
                RaisePropertyChanged(() => ShowLinkActions);
            }
        }

        /// <summary>
        /// The getter reads the wrapper's IsEnabled. The setter raises StatusChanged when the
        /// requested value differs from the current state (for example wrapper enabled, value
        /// false), and it always raises a property change.
        /// </summary>
        public bool Enabled 
        {
            get
            {
                return SceneState != null && SceneState.IsEnabled;
            }
            set
            {
                if (SceneState == null && value != false || SceneState != null && value != SceneState.IsEnabled)
                    RaiseStatusChanged();
                RaisePropertyChanged(() => Enabled);
            }
        }

        public bool ReadOnly 
        { 
            get { return privateReadOnly; }
            set 
            {
                privateReadOnly = value;
                RaisePropertyChanged(() => ReadOnly);
            }
        }

        /// <summary>
        /// Both link indicators depend on this flag, so both are re-notified with it.
        /// </summary>
        public bool IsBrokenLink
        {
            get { return privateIsBrokenLink; }
            set
            {
                privateIsBrokenLink = value;
                RaisePropertyChanged(() => IsBrokenLink);
                RaisePropertyChanged(() => ShowBrokenLink);
                RaisePropertyChanged(() => ShowConnectedLink);
            }
        }

        /// <summary>
        /// ShowBrokenLink and ShowConnectedLink differ only in IsBrokenLink, so at most one of them
        /// is true, and only for a selected, writable node that has children.
        /// </summary>
        public bool ShowBrokenLink
        {
            get
            {
                return IsSelected && IsBrokenLink && Children.Count > 0 && !ReadOnly;
            }
        }

        public bool ShowConnectedLink
        {
            get
            {
                return IsSelected && !IsBrokenLink && Children.Count > 0 && !ReadOnly;
            }
        }

        public bool ShowEnableToggle
        {
            get
            {
                return IsSelected && !ReadOnly;
            }
        }

        public bool ShowLinkActions
        {
            get
            {
                return IsSelected && !ReadOnly;
            }
        }

        // Hide if !readOnly, so no conditional needed when using control.
        public override bool ShowCheckBox
        {
            get 
            {
                return base.ShowCheckBox && ReadOnly; 
            }
            set
            {
                base.ShowCheckBox = value;
            }
        }

        /// <summary>
        /// The setter drops items already inside this subtree. For example, given [A, B] where B is
        /// a descendant, the stored list is [A]. A null value makes Except throw.
        /// </summary>
        public List<SceneStateTreeItem> UnlinkedChildren 
        {
            get { return privateUnlinkedChildren; }
            set
            {
                var descendants = AllDescendants.Select(x => x as SceneStateTreeItem).ToList();

                privateUnlinkedChildren = value.Except(descendants).ToList();
            }
        }

        /// <summary>
        /// Stores the wrapper through the backing field, so construction raises no property
        /// changes. Both commands run async void handlers, so the command returns before the
        /// confirmation completes.
        /// </summary>
        public SceneStateTreeItem(IMessenger argMessenger, IDialogService2 argSceneMgr, Group argGroup, AppContext argSync, FilterableTreeItem argParent, SceneStateWrapper argSceneState, bool initExpanded = true, bool argInitCheckBox = true)
            : base(argMessenger, argSceneMgr, argGroup, argParent, argSync, initExpanded, argInitCheckBox)
        {
            privateSceneState = argSceneState;
            _sceneMgr = argSceneMgr;
            _sync = argSync;
            _messenger = argMessenger;

            forceDownContent = new RelayCommand(action => forceDownContentAsync());

            replaceWithParentCommand = new RelayCommand(action => forceParentContentAsync());
        }

        /// <summary>
        /// Expanded group ids are captured before ClearChildren discards the old nodes. Expansion
        /// is restored by matching ids on the new nodes, because the node objects themselves are
        /// replaced.
        /// </summary>
        public override async Task ReloadChildrenAsync()
        {
            // Make note of those that were expanded:
            var expanded = GetDescendants().Where(x => x.IsExpanded && x as SceneStateTreeItem != null).Select(y => ((SceneStateTreeItem)y).Group.Id).ToList();
            
            ClearChildren();
            List<Group> subGroups = Group.OrgSubGroups.ToList();

            foreach(var group in subGroups)
            {
                // Children start with no wrapper, and EnableCheckBox is passed as isSelectable.
                SceneStateTreeItem child = await _sceneMgr.CreateSceneStateTreeItemAsync(group, _sync, this, null, true, EnableCheckBox);

                AddChild(child);
            }

            // Reinstate descendants that were expanded.
            foreach (SceneStateTreeItem root in GetDescendants().Where(x => x as SceneStateTreeItem != null).Select(x => x as SceneStateTreeItem))
            {
                if (expanded.Contains(root.Group.Id))
                    root.IsExpanded = true;
            }
        }

        /// <summary>
        /// Event handlers are detached before removal so that discarded children stop bubbling
        /// selection, children and status events into this node. Clearing recurses so that
        /// grandchildren are detached too.
        /// </summary>
        public override void ClearChildren()
        {
            foreach (var child in Children.ToList())
            {
                child.SelectionChanged -= RaiseSelectionChanged;
                child.ChildrenChanged -= RaiseChildrenChanged;
                child.StatusChanged -= RaiseStatusChanged;
                if (child as SceneStateTreeItem != null || child as GroupTreeItem != null)
                    child.ClearChildren();
                Children.Remove(child);
            }
            RaisePropertyChanged(() => SubItemsCount);
            RaisePropertyChanged(() => ShowSubItemsCount);

            RaiseChildrenChanged();
        }

        /// <summary>
        /// Ends with every node in this subtree holding argSceneState and marked as not broken. A
        /// different non-null wrapper held here is deleted once before the node takes the new one.
        /// </summary>
        public void SetSceneStateRecursive(SceneStateWrapper argSceneState)
        {
            if (SceneState != argSceneState && SceneState != null)
            {
                SceneState.ToSceneState().Delete();
                // The message is sent after Delete and carries the deleted wrapper and its scene
                // as origin.
                _messenger.Send(new MessageDefinitions.SceneStateWrapperOriginReplyMessage() { Wrapper = SceneState, Origin = SceneState.Scene, Tag = this });
                // Descendants sharing the deleted wrapper must not delete it again.
                foreach (var same in GetDescendants().OfType<SceneStateTreeItem>().Where(x => x.SceneState == SceneState))
                    same.privateSceneState = argSceneState;
            }

            SceneState = argSceneState;
            IsBrokenLink = false;

            // Recursing into children that already share the new wrapper deletes nothing, because
            // their states now match.
            foreach (var child in Children.Select(x => x as SceneStateTreeItem))
            {
                child.SetSceneStateRecursive(argSceneState);
            }
        }

        /// <summary>
        /// Affects direct children only. Each child holding its own distinct wrapper has that
        /// wrapper deleted and announced, and afterwards every child shares this node's wrapper.
        /// Grandchildren keep whatever they held.
        /// </summary>
        public void ApplySceneStateToChildren()
        {
            foreach (var child in Children.Select(x => x as SceneStateTreeItem))
            {
                if (child.SceneState != null && child.SceneState != this.SceneState)
                {
                    // The scene is read before Delete so the origin can still be put in the
                    // message.
                    ControllerScene scene = child.SceneState.Scene;

                    child.SceneState.ToSceneState().Delete();
                    _messenger.Send(new MessageDefinitions.SceneStateWrapperOriginReplyMessage() { Wrapper = child.SceneState, Origin = scene, Tag = this });
                }

                child.SceneState = this.SceneState;
            }

            IsBrokenLink = false;
        }

        /// <summary>
        /// Does nothing without a scene-state parent or when the wrappers already match. Otherwise
        /// this node's own wrapper, if any, is deleted and announced before the parent's wrapper is
        /// taken.
        /// </summary>
        public void AdoptParentSceneState()
        {
            var parent = Parent as SceneStateTreeItem;

            if (parent != null && SceneState != parent.SceneState)
            {
                if (SceneState != null)
                {
                    SceneState.ToSceneState().Delete();
                    _messenger.Send(new MessageDefinitions.SceneStateWrapperOriginReplyMessage() { Wrapper = this.SceneState, Origin = this.SceneState.Scene, Tag = this });
                }
                
                SceneState = parent.SceneState;
            }
        }

        /// <summary>
        /// Ancestor descriptors are sorted with the default string comparer, not in tree order, and
        /// joined with no separator. For example ["b", "a"] gives "ab".
        /// </summary>
        public string GetAncestorPath()
        {
            var ancestorStr = new List<string>();
            foreach(var ancestor in Group.AncestorDescriptors.OrderBy(x => x))
            {
                ancestorStr.Add(ancestor);
            }
            return String.Concat(ancestorStr);
        }
        
        /// <summary>
        /// Only an Acknowledged result pushes content down. The flag message with Flag true is sent
        /// whatever the user chose.
        /// </summary>
        async void forceDownContentAsync()
        {
            // We're about to do something destructive:
            OperationErrorViewModel vm = new OperationErrorViewModel(
                "Are you sure?", "This will link the content from this group to all of its children, possibly destroying content you have defined.", "", "Continue", "Cancel", _messenger);
            await vm.RunNoOpAsync();

            var operationResult = await vm.AwaitOperationAsync();

            switch (operationResult)
            {
                case ConfirmationResult.Acknowledged:
                    ApplySceneStateToChildren();
                    break;

                default:
                    break;
            }

            _messenger.Send(new MessageDefinitions.FlagMessage() { Flag = true });
        }

        /// <summary>
        /// Only a Confirmed result adopts the parent's content. The flag message is sent with Flag
        /// left at its default, whatever the user chose.
        /// </summary>
        async void forceParentContentAsync()
        {
            // Double check - destructive: 
            DestructiveConfirmationViewModel vm = new DestructiveConfirmationViewModel(_messenger, "Are you sure?", "This action will replace this group's content with the content from its parent.", "Cancel", "Continue", false);
            await vm.InitializeAsync();

            var operationResult = await vm.ConfirmAsync();

            switch (operationResult)
            {
                case ConfirmationResult.Confirmed:
                    AdoptParentSceneState();
                    break;

                default:
                    break;
            }

            _messenger.Send(new MessageDefinitions.FlagMessage());
        }
    }
}

public partial interface IDialogService2
{
    /// <summary>
    /// Used by ReloadChildrenAsync to build each child node for a subgroup under the given parent.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.Common.SceneStateTreeItem> CreateSceneStateTreeItemAsync(Oblania.Data.Entities.Group group, AppContext appContext, Oblania.MockUp.Modules.Common.FilterableTreeItem parent, Oblania.MockUp.UI.SceneStateWrapper sceneState, bool showChildren = true, bool isSelectable = true);
}
