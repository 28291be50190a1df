/*
 * Drives the assignment of content to an analog IO trigger. The user picks between assigning a
 * scene or a show, and the view switches among three state flags, only one of which is true at a
 * time. InitializeAsync fills the two choices, builds the commands, loads any existing trigger
 * scene into the scene editor and then derives the current state from the trigger. Choosing a show
 * writes the scene, a TimeTriggerEntry content type and the fade time onto the trigger and raises
 * SceneAssigned. A confirmed clear sets the trigger's scene to null and raises Cleared.
 * Master-group tree checkboxes are set from the trigger's master group, and the checked groups can
 * be written back to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.Data.Entities;
using System.Windows;
using System.Windows.Controls;
using Oblania.Types;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
  public partial class OutputAssignmentViewModel : ViewModelBase
  {
    /// <summary>
    /// The three editing modes; SetAssignmentState maps each one to exactly one of the public
    /// In...AssignmentState flags.
    /// </summary>
    private enum AssignmentState
    {
      ContentAssignment,
      SceneAssignment,
      ShowAssignment
    }

    /// <summary>
    /// Raised only after a confirmed clear in ClearShowAsync, once the trigger's scene is already
    /// null.
    /// </summary>
    public event Action Cleared;

    public event Action<HashSet<global::Oblania.Data.Entities.ContentTarget>> ContentTargetsChanged;

    /// <summary>
    /// Raised by ApplySelectedShow each time a show is written to the trigger, which also happens
    /// from the SelectedShowGroup and FadeTimeForShow setters.
    /// </summary>
    public event Action SceneAssigned;

    private KeypadButtonContext contentTreeBuilder;

    /// <summary>
    /// The trigger being edited; the constructor reads its Scene, and most methods dereference it
    /// without a null check.
    /// </summary>
    private AnalogIoTrigger trigger;

    private readonly IDialogService2 dialogService;

    private ControlContext showService;

    private readonly IMessenger messenger;

    private SceneEditorViewModel2 sceneBuilder;

    private FilterableTreeViewModel treeViewModel;

    private string selectedLabel;

    private bool hasAssignment;

    private bool inContentAssignmentState;

    private bool inSceneAssignmentState;

    private bool inShowAssignmentState;

    private int selectedContentIndex;

    private int selectedShowIndex;

    private string selectedContentType;

    private bool noAvailableShows;

    private Scene selectedShowGroup;

    private bool displayWarningText;

    private MasterGroup assignedMasterGroup;

    private double fadeTimeForShow;

    private ICommand contentNextCommand;

    private ICommand showClearCommand;

    private ICommand applyShowCommand;

    /// <summary>
    /// Receives the two choice strings in InitializeAsync; SelectContentType and
    /// UpdateShowAvailability compare against the same literals, so a changed wording must be
    /// changed in every place.
    /// </summary>
    private ObservableCollection<string> availableContentTypes = new ObservableCollection<string>();

    private ObservableCollection<Scene> availableShowGroups = new ObservableCollection<Scene>();

    public ICommand ShowClearCommand
    {
      get
      {
        return this.showClearCommand;
      }
      set
      {
        this.showClearCommand = value;
      }
    }

    public ICommand ContentNextCommand
    {
      get
      {
        return this.contentNextCommand;
      }
      set
      {
        this.contentNextCommand = value;
      }
    }

    public ICommand ApplyShowCommand
    {
      get
      {
        return this.applyShowCommand;
      }
      set
      {
        this.applyShowCommand = value;
      }
    }

    public SceneEditorViewModel2 SceneBuilder
    {
      get
      {
        return this.sceneBuilder;
      }
    }

    public FilterableTreeViewModel ShowTreeViewModel
    {
      get
      {
        return this.treeViewModel;
      }
    }

    public int SelectedContentIndex
    {
      get
      {
        return this.selectedContentIndex;
      }
      set
      {
        this.selectedContentIndex = value;
      }
    }

    public int SelectedShowIndex
    {
      get
      {
        return this.selectedShowIndex;
      }
      set
      {
        this.selectedShowIndex = value;
      }
    }

    public bool InContentAssignmentState
    {
      get
      {
        return this.inContentAssignmentState;
      }
      set
      {
        this.inContentAssignmentState = value;
        this.RaisePropertyChanged(() => this.InContentAssignmentState);
      }
    }

    public bool InSceneAssignmentState
    {
      get
      {
        return this.inSceneAssignmentState;
      }
      set
      {
        this.inSceneAssignmentState = value;
        this.RaisePropertyChanged(() => this.InSceneAssignmentState);
      }
    }

    public bool InShowAssignmentState
    {
      get
      {
        return this.inShowAssignmentState;
      }
      set
      {
        this.inShowAssignmentState = value;
        this.RaisePropertyChanged(() => this.InShowAssignmentState);
      }
    }

    public ObservableCollection<string> AvailableContentTypes
    {
      get
      {
        return this.availableContentTypes;
      }
    }

    public string SelectedContentType
    {
      get
      {
        return this.selectedContentType;
      }
      set
      {
        // Recomputes NoAvailableShows and re-derives the state from the trigger before notifying
        // the view.
        this.selectedContentType = value;
        this.UpdateShowAvailability();
        this.RaisePropertyChanged(() => this.SelectedContentType);
      }
    }

    public ObservableCollection<Scene> AvailableShowGroups
    {
      get
      {
        // When a trigger is set, each read rebuilds a new collection from the trigger's location,
        // so a value given to the setter lasts only until the next read.
        if (this.trigger != null)
        {
          this.availableShowGroups = new ObservableCollection<Scene>(this.trigger.Location.GetTimeTriggerGroupScenes());
        }

        return this.availableShowGroups;
      }

      set
      {
        this.availableShowGroups = value;
        this.RaisePropertyChanged(() => this.AvailableShowGroups);
      }
    }

    public bool NoAvailableShows
    {
      get
      {
        return this.noAvailableShows;
      }

      set
      {
        this.noAvailableShows = value;
        this.RaisePropertyChanged(() => this.NoAvailableShows);
      }
    }

    public double FadeTimeForShow
    {
      get
      {
        return this.fadeTimeForShow;
      }

      set
      {
        // Clamps to the range 0..6000: 7000 becomes 6000, -1 becomes 0, and 3 is kept.
        if (value > 6000)
        {
          this.fadeTimeForShow = 6000;
        }
        else if (value < 0)
        {
          this.fadeTimeForShow = 0;
        }
        else
        {
          this.fadeTimeForShow = value;
        }


        // The warning follows the clamped value: 5 shows no warning, 5.5 shows it.
        if (this.fadeTimeForShow > 5)
        {
          this.DisplayWarningText = true;
        }
        else
        {
          this.DisplayWarningText = false;
        }

        // Every fade-time change reapplies the show, so the trigger scene's ShowInitFadeTime
        // updates and SceneAssigned fires without the apply command.
        this.ApplySelectedShow();
        this.RaisePropertyChanged(() => this.FadeTimeForShow);
      }
    }

    public bool DisplayWarningText
    {
      get
      {
        return this.displayWarningText;
      }

      set
      {
        this.displayWarningText = value;
        this.RaisePropertyChanged(() => this.DisplayWarningText);
      }
    }

    public bool HasAssignment
    {
      get
      {
        return this.hasAssignment;
      }

      set
      {
        this.hasAssignment = value;
        this.RaisePropertyChanged(() => HasAssignment);
      }
    }

    public AnalogIoTrigger Trigger
    {
      get
      {
        return this.trigger;
      }

      set
      {
        this.trigger = value;
        this.RaisePropertyChanged(() => Trigger);
      }
    }

    public Scene SelectedShowGroup
    {
      get
      {
        return this.selectedShowGroup;
      }

      set
      {
        // The field is set before ApplySelectedShow so the new show is the one written; setting
        // null makes ApplySelectedShow fall back to the first available show.
        this.selectedShowGroup = value;
        this.ApplySelectedShow();
        this.RaisePropertyChanged(() => this.SelectedShowGroup);
      }
    }

    public MasterGroup AssignedMasterGroup
    {
      get
      {
        return assignedMasterGroup;
      }
      set
      {
        assignedMasterGroup = value;
        // Pushes the group to the scene editor as well, so sceneBuilder must be non-null before
        // this setter runs.
        sceneBuilder.SelectedMasterGroup = value;
      }
    }

    public OutputAssignmentViewModel( IMessenger messenger, ControlContext showService, IDialogService2 dialogService, KeypadButtonContext contentTreeBuilder, SceneEditorViewModel2 sceneBuilder, AnalogIoTrigger t )
    {

      this.contentTreeBuilder = contentTreeBuilder;
      this.messenger = messenger;
      this.showService = showService;
      this.dialogService = dialogService;
      trigger = null;
      // A stored show-enable scene supplies the initial fade time; any other trigger, including
      // one with no scene, starts at 2.
      if (t.Scene != null && t.Scene.SceneType == Scene.SceneTypes.ShowEnable)
      {
        fadeTimeForShow = t.Scene.ShowInitFadeTime;
      }
      else
      {
        fadeTimeForShow = 2;
      }
      this.sceneBuilder = sceneBuilder;
      trigger = t;
    }

    /// <summary>Builds the output's group tree (the .2 file's Initialize).</summary>
    public Task RefreshAsync()
    {
        return Initialize();
    }

    /// <summary>
    /// The state is first reset to content assignment and later overridden by ApplyTriggerState.
    /// Calling this twice adds the two choices twice.
    /// </summary>
    public async Task InitializeAsync()
    {
      SetAssignmentState(AssignmentState.ContentAssignment);
      this.SelectedContentIndex = 0;
      AvailableContentTypes.Add("Assign a Scene");
      AvailableContentTypes.Add("Assign a Show");

      ContentNextCommand = new RelayCommand(OnContentNextExecuted);
      ShowClearCommand = new RelayCommand(OnClearShowExecuted);
      ApplyShowCommand = new RelayCommand(OnApplyShowExecuted);

      if (this.SceneBuilder != null && Trigger != null && Trigger.Scene != null)
      {
        SceneBuilder.LoadScene(Trigger.Scene);
      }

      // The returned task is not awaited, so ApplyTriggerState runs without waiting for it to
      // finish.
      this.RefreshAsync();
      this.ApplyTriggerState();
    }

    public void SyncTreeSelection()
    {
        // Going through the property also hands the master group to the scene editor.
        AssignedMasterGroup = trigger.MasterGroup;

      if (!(treeViewModel is null))
      {
        // Unchecks the whole subtree under the first root child, then checks and expands every
        // node whose group is in the trigger's master group; the tree is skipped when it has not
        // been built.
        FilterableTreeItem e = treeViewModel.RootNode.Children.FirstOrDefault();

        (e as EnhancedGroupTreeItem).SetCheckedRecursive(false);

        if (trigger.MasterGroup != null && trigger.MasterGroup.Groups.Any())
        {
          // The walk includes the first child itself, and each match is checked recursively, so
          // its descendants are checked too.
          foreach (var item in e.GetSelfAndDescendants().Where(IsInMasterGroup))
          {
            (item as EnhancedGroupTreeItem).SetCheckedRecursive(true);
            item.ExpandAncestors();
          }
        }

      }

      // Runs whether or not the tree exists, so the editor's group targets follow the new master
      // group either way.
      this.SceneBuilder.UpdateGroupTargets();
    }
    private void SaveMasterGroupTargets()
    {
      // Replaces the master group's targets with the groups checked under the first root child;
      // nothing happens when the trigger has no master group.
      if (trigger.MasterGroup != null)
      {
        trigger.MasterGroup.ClearTargets();
        var rootNode = treeViewModel.RootNode.Children.FirstOrDefault() as EnhancedGroupTreeItem;
        trigger.MasterGroup.AddTargets( rootNode.GetCheckedGroups() );
      }
    }

    public void UpdateShowAvailability()
    {
      // True only when the show choice is selected and either there are no show group scenes or
      // the location has no CPU device; with "Assign a Scene" it is always false.
      NoAvailableShows = (AvailableShowGroups.Count == 0 || !trigger.Location.HasCpuDevice) && selectedContentType == "Assign a Show";

      ApplyTriggerState();
    }

    private void ApplyTriggerState()
    {
      // A non-show-enable scene with Scene content type gives scene assignment. TimeTriggerEntry
      // content on a location with a CPU device gives show assignment and restores the selection.
      // Anything else returns to content assignment; with no scene, HasAssignment is left
      // unchanged.
      if (trigger.Scene != null)
      {
        if (trigger.ContentType == AnalogIoTrigger.TriggerContentType.Scene && trigger.Scene != null && trigger.Scene.SceneType != Scene.SceneTypes.ShowEnable)
        {
          HasAssignment = true;
          SetAssignmentState(AssignmentState.SceneAssignment);
        }
        else if (trigger.ContentType == AnalogIoTrigger.TriggerContentType.TimeTriggerEntry && trigger.Location.HasCpuDevice)
        {
          SetAssignmentState(AssignmentState.ShowAssignment);
          if (trigger.Scene != null)
          {
            // Writing the field instead of the property skips ApplySelectedShow, so restoring the
            // selection neither rewrites the trigger nor raises SceneAssigned; the notification is
            // raised by hand.
            this.selectedShowGroup = trigger.Scene;
          }
          this.RaisePropertyChanged(() => this.SelectedShowGroup);
          HasAssignment = true;
        }
        else
        {
          SetAssignmentState(AssignmentState.ContentAssignment);
          HasAssignment = false;
        }
      }
      else
      {
        SetAssignmentState(AssignmentState.ContentAssignment);
      }
    }

    private void SetAssignmentState(AssignmentState state)
    {
      // All flags are cleared before one is set, so bound views briefly see all three false.
      this.InContentAssignmentState = false;
      this.InSceneAssignmentState = false;
      this.InShowAssignmentState = false;

      switch (state)
      {
        case AssignmentState.ContentAssignment:
          this.InContentAssignmentState = true;
          break;
        case AssignmentState.SceneAssignment:
          this.InSceneAssignmentState = true;
          break;
        case AssignmentState.ShowAssignment:
          this.InShowAssignmentState = true;
          break;
      }
    }

    public void SelectContentType()
    {
      // Matches the exact choice strings; any other value, including null, leaves the state
      // unchanged.
      if (this.SelectedContentType == "Assign a Scene")
      {
        this.SetAssignmentState(AssignmentState.SceneAssignment);
      }
      else if (SelectedContentType == "Assign a Show")
      {
        this.SetAssignmentState(AssignmentState.ShowAssignment);
        this.SelectedShowIndex = 0;

        // The list is reloaded and the show applied at once: with nothing selected yet, the first
        // show is written to the trigger immediately.
        this.AvailableShowGroups = new ObservableCollection<Scene>(trigger.Location.GetTimeTriggerGroupScenes());
        this.ApplySelectedShow();
      }
    }

    public void ApplySelectedShow()
    {
      // Falls back to the first available show; with an empty list the trigger is left untouched
      // and HasAssignment is not set.
      if (this.selectedShowGroup is null)
      {
        this.selectedShowGroup = this.AvailableShowGroups.FirstOrDefault();
        this.RaisePropertyChanged(() => this.SelectedShowGroup);
      }

      if (this.selectedShowGroup != null)
      {
        this.Trigger.Scene = this.selectedShowGroup;
        this.Trigger.ContentType = AnalogIoTrigger.TriggerContentType.TimeTriggerEntry;
        // The fade time is stored on the scene object itself, so every holder of that scene sees
        // it.
        this.Trigger.Scene.ShowInitFadeTime = this.fadeTimeForShow;
        this.RaisePropertyChanged(() => this.Trigger);
        this.HasAssignment = true;
        this.OnSceneAssigned();
      }
    }

    public async void ClearShowAsync()
    {
      // Being async void, callers cannot await it. The FlagMessage is sent whether the user
      // confirms or cancels.
      var confirmation = await dialogService.ShowDestructiveConfirmationAsync("Are you sure?", "The trigger will no longer activate this show.", "Cancel", "Clear", false);
      var result = await confirmation.ConfirmAsync();
      if (result == ConfirmationResult.Confirmed)
      {
        this.ResetAssignment();
        this.OnCleared();
      }
      messenger.Send(new MessageDefinitions.FlagMessage());
    }

    internal void ResetAssignment()
    {
      // With the scene now null, ApplyTriggerState takes its no-scene branch: it returns to
      // content assignment and leaves HasAssignment as it was.
      ClearSceneAssignment();
      ApplyTriggerState();
    }

    internal void ClearSceneAssignment()
    {
      // Empties the scene editor and the trigger's scene; the trigger's content type and master
      // group stay as they were.
      if (this.sceneBuilder != null)
      {
        this.sceneBuilder.LoadScene(null);
      }
      trigger.Scene = null;
    }


    protected void OnSceneAssigned()
    {
      // Copying the delegate to a local before the null check keeps a handler removed between the
      // check and the call from causing a null reference.
      var handler = SceneAssigned;
      if (handler != null)
      {
        handler();
      }
    }

    protected virtual void OnCleared()
    {
      var handler = Cleared;
      if (handler != null)
      {
        handler();
      }
    }

    #region CommandHandlers

    /// <summary>
    /// The command handlers ignore their parameter and forward to the matching public method.
    /// </summary>
    private void OnContentNextExecuted( object content )
    {
      this.SelectContentType();
    }

    private void OnClearShowExecuted( object obj )
    {
      this.ClearShowAsync();
    }

    private void OnApplyShowExecuted( object argument )
    {
      this.ApplySelectedShow();
    }
    #endregion

    private bool IsAssignedToMaster(FilterableTreeItem item)
    {
      // True only for group tree items whose group belongs to the trigger's master group; any
      // other item type gives false.
      return (item is EnhancedGroupTreeItem && trigger.MasterGroup.Groups.Contains( (item as EnhancedGroupTreeItem).Group ));
    }

    private bool IsInMasterGroup(FilterableTreeItem item)
    {
      // Used as the filter in SyncTreeSelection, which checks that the trigger's master group is
      // not null before calling it.
      return (item is EnhancedGroupTreeItem && trigger.MasterGroup.Groups.Contains( (item as EnhancedGroupTreeItem).Group ));
    }
  }
}
