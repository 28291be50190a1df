/*
 * Builds and drives the scene editor's two trees: a group tree built from the location's root
 * group, and a tag list with one item per scene state. InitializeTree wires the root node's
 * events, so selection changes run UpdateSelectionFromTree and status changes run
 * ApplyRootNodeLightAsync. AddNewState and InitializeTagTree keep the tag list in step with
 * Scene.SceneStates. ApplyRootNodeLightAsync takes the selected item from whichever tree ShowTree
 * picks, may ask the user to resolve shared tags, then flips that item's IsEnabled and pushes the
 * staged content into the scene state.
 */
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// Shared scene editing behavior, including constructing the group and tag trees
/// </summary>
public abstract partial class SceneEditorViewModel : GalaSoft.MvvmLight.ViewModelBase
{
    #region Internal

    /// <summary>
    /// Initialize the heiarchy tree, from the root group of the location
    /// </summary>
    internal async Task InitializeTree()
    {
        // The tree view model comes from TreeBuilder, and its scroll and display flags are set
        // before any branch is attached.
        TreeViewModelBacking = await TreeBuilder.InitializeTree();
        TreeViewModelBacking.UsesScrollBar = true;
        TreeViewModelBacking.MinimalDisplay = true;

        // The root node of the tree
        var node = TreeViewModelBacking.RootNode;

        node.SelectionChanged += new Action(UpdateSelectionFromTree);
        // Because every StatusChanged on the root node calls ApplyRootNodeLightAsync, each status
        // change on the root toggles the enabled state of the current selection.
        node.StatusChanged += new Action(ApplyRootNodeLightAsync);

        // Construct the tree using child-parent relationships
        var analogGroup = Location.RootGroup;
        // The branch for the location's root group is built with the editor's ContentContext; the
        // null and the two true flags are passed through unchanged.
        var branch = await TreeBuilder.InitializeContentGroupChildren(analogGroup, ContentContext, node, null, true, true);

        // Children are reloaded after the branch is attached, and RefreshSceneStates and
        // MarkConflictingGroups below walk those loaded children.
        node.AddChild(branch);

        // Wait for the children to be loaded
        await branch.ReloadChildrenAsync();

        // Without a scene, no scene states are applied to the branch, but conflicting groups are
        // still marked.
        if (Scene != null)
        {
            RefreshSceneStates(branch);
        }

        MarkConflictingGroups();

        // Select the fist light group as a default
        if (TreeViewModelBacking.RootNode.Children.FirstOrDefault() != null)
        {
            // The first child of the root, which is normally the branch just added, becomes the
            // default selection.
            TreeViewModelBacking.RootNode.Children.FirstOrDefault().IsSelected = true;
        }

        // The notification names TreeViewModel, not the backing member, so bindings to
        // TreeViewModel pick up the rebuilt tree.
        RaisePropertyChanged<FilterableTreeViewModel>(() => TreeViewModel);
    }

    /// <summary>
    /// Rebuild the tag list from the scene states of the scene, keeping the selected tag selected.
    /// </summary>
    /// <returns></returns>
    internal async Task InitializeTagTree()
    {
        // Group selection is cleared before the tag list is rebuilt.
        SelectGroup(null);
        var node = StateListViewModelBacking.RootNode;
        // The selected tag is read before ClearChildren, so its selection can be restored
        // afterwards.
        var selectedTag = node.GetSelectedDescendants().FirstOrDefault() as TagTreeItem;
        node.ClearChildren();

        // One tag item for each scene state
        foreach (var state in Scene.SceneStates)
        {
            var branch = await TreeBuilder.InitializeTagTreeChildren(ContentContext, node, state, true);
            node.AddChild(branch);
            // Items are matched by SceneState; if the tag for the second state was selected, the
            // new item built for that same state is selected again.
            if (selectedTag != null && selectedTag.SceneState == branch.SceneState)
            {
                branch.IsSelected = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Creates a new SceneStateWrapper from the defaults of the first group, adds it to the scene
    /// and announces it.
    /// </summary>
    /// <returns></returns>
    public async Task AddNewState()
    {
        // This requires InitializeTree to have added a first child that is a SceneStateTreeItem;
        // the new state takes its defaults from that child's Group.
        var defaultState = (TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem).Group;
        var stateWrapper = new SceneStateWrapper(Messenger, SceneBacking, RefreshInterval, StateFactory, Location);
        stateWrapper.ChromaticityX = defaultState.DefaultChromaticityX;
        stateWrapper.ChromaticityY = defaultState.DefaultChromaticityY;
        stateWrapper.Intensity = defaultState.DefaultIntensity;
        stateWrapper.WhiteSpectrum = defaultState.DefaultWhiteSpectrum;
        // Every new state starts with a fade rate of 2, whatever the group's defaults are.
        stateWrapper.FadeRate = 2;

        List<string> descriptors;
        // With ShowTreeBacking set, the new state copies the descriptors of the first item in the
        // state list; otherwise it has no descriptors and starts enabled.
        if (ShowTreeBacking)
        {
            descriptors = (StateListViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem).Group.Descriptors.ToList();
        }
        else
        {
            descriptors = new List<string>();
            // The default group is always enabled.
            stateWrapper.IsEnabled = true;
        }

        foreach (var desc in descriptors)
        {
            stateWrapper.AddDescriptor(desc);
        }

        // The state is added to the scene before it is selected and before its save handler is
        // attached.
        Scene.SceneStates.Add(stateWrapper);

        SelectedSceneState = stateWrapper;
        stateWrapper.SceneStateDataNeedsSave += new EventHandler(OnSceneStateDataNeedsSave);

        var newStateWrapper = await TreeBuilder.InitializeTagTreeChildren(ContentContext,
            StateListViewModelBacking.RootNode, stateWrapper, true);

        // The tag item is added to the state list only when ShowTree is off.
        if (!ShowTree)
        {
            StateListViewModelBacking.RootNode.AddChild(newStateWrapper);
        }

        Scene.OnSceneStateAdded();
        Messenger.Send(new MessageDefinitions.SceneStateWrapperOriginMessage { Wrapper = stateWrapper, Origin = Scene, Tag = this });
    }

    /// <summary>
    /// Change the enabled state of the selected tag and refresh the output to reflect.
    /// </summary>
    public virtual async void ApplyRootNodeLightAsync()
    {
        // Nothing happens until both trees have been created.
        if (TreeViewModelBacking != null && StateListViewModelBacking != null)
        {

            FilterableTreeItem ftli = null;
            if (this.ShowTree)
                ftli = this.TreeViewModelBacking.GetSelectedItems().FirstOrDefault();
            else
                ftli = this.StateListViewModelBacking.GetSelectedItems().FirstOrDefault();

            if (null != ftli)
            {
                var warningShown = false;
                var groupSelected = false;
                // The ambiguity dialog is shown only when a group item is selected and it has more
                // than one unlinked child, meaning several groups share all the same tags.
                if (ftli is SceneStateTreeItem)  // Selected a group, need to resolve ambiguity if more than one group is affected
                {
                    // Group selected and there is content that belongs to more than one group
                    if ((ftli as SceneStateTreeItem).UnlinkedChildren.Count() > 1)
                    {
                        var warningTitle = "Warning!";
                        var initialLeadIn = "Editing this group will make changes to other groups.";
                        var analysis = "Groups that share the same tags are affected by the same content.  The following groups share all the same tags:";
                        var instruction = "Enter a tag in to the text box resolve the ambiguity by adding a tag to the selected group, or click continute to edit this group's content anyway.";
                        var warningCancel = "Cancel Edit";
                        var warningContinue = "Continue";
                        var groupNames = (ftli as SceneStateTreeItem).UnlinkedChildren.Select(x => x.GetGroupName());

                        var ambigiousVm = new ResolveAmbiguityViewModel(warningTitle, initialLeadIn, analysis, instruction, warningCancel, warningContinue, groupNames, this.Messenger);
                        // The dialog is started first, and the result is then awaited separately.
                        await ambigiousVm.RunNoOpAsync();

                        var dialogResult = await ambigiousVm.AwaitOperationAsync();

                        if (dialogResult == ConfirmationResult.Confirmed)
                        {
                            // If the user confirms with a name, it is trimmed and added as a
                            // descriptor and conflicts are marked again; if the user confirms with
                            // no name, warningShown is set, so the refresh later uses the first
                            // group.
                            if (ambigiousVm.NewEntityName != "")
                            {
                                (ftli as SceneStateTreeItem).Group.AddDescriptor(ambigiousVm.NewEntityName.Trim());
                                groupSelected = true;
                                MarkConflictingGroups();
                            }
                            else
                            {
                                warningShown = true;
                            }
                        }
                        else
                        {
                            // Cancelling restores the selection from the tree and returns without
                            // toggling anything.
                            UpdateSelectionFromTree();
                            return;
                        }
                    }
                }

                FilterableTreeItem reference;

                if (ShowTreeBacking)
                {
                    // In tree mode, the item's scene state is synced first, and groupSelected
                    // passes on whether a tag was just added.
                    SyncSceneStateForItem(ftli as SceneStateTreeItem, groupSelected);
                    reference = ftli as SceneStateTreeItem;
                }
                else
                {
                    reference = ftli as TagTreeItem;
                }

                var tagReference = reference as TagTreeItem;
                var groupReference = reference as SceneStateTreeItem;
                if (null != tagReference)
                {
                    // A tag's state flips IsEnabled, is forced on, and stages the ColorDirector's
                    // current content, while a group's state below only flips IsEnabled.
                    tagReference.SceneState.IsEnabled = !tagReference.SceneState.IsEnabled;
                    tagReference.SceneState.IsOn = true;
                    SetStagedLightContent(this.ColorDirector.CurrentLightContent);
                }
                else
                {
                    groupReference.SceneState.IsEnabled = !groupReference.SceneState.IsEnabled;
                }

                // Now change the scene tag, and refresh the output to reflect the change
                CopyStagedToSceneState();


                if (ShowTreeBacking)
                {
                    // When no warning was shown, the edited group is refreshed; otherwise the
                    // first group under the root is refreshed.
                    if (!warningShown)
                        RefreshSceneStates(ftli as SceneStateTreeItem);
                    else
                        RefreshSceneStates(this.TreeViewModelBacking.RootNode.Children.FirstOrDefault() as SceneStateTreeItem);
                    // The editor is redrawn from the provider's current light content.
                    ShowLightContentInEditor(this.LightContentProvider.GetCurrentLightContent(), false);
                }


                // The selected scene state targets no group after a tag edit and targets the
                // edited group after a group edit.
                if (null != tagReference)
                {
                    this.SelectedSceneState.Target = null;
                }
                else
                {
                    this.SelectedSceneState.Target = groupReference.Group;
                }
            }
        }
    }
}
