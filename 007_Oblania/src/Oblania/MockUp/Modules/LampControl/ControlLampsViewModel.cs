/*
 * Lets the user pick a group of lamps in a tree view, preview light content on it through a colour
 * director, switch it on or off, and publish its default state. InitializeAsync must run first; it
 * builds the colour director, the content view models, the commands and the tree, and registers
 * for messenger messages. Activate and Deactivate attach and detach the events from the lighting
 * service, the installation detail and the colour director. `_SelectedGroup` is the shared state
 * that almost every method reads. The staged and last-published content view models are compared
 * to set IsPreviewStateDifferentFromPublished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LightContentControl;

namespace Oblania.MockUp.Modules.LampControl {
  using Oblania.Data.Entities;
  using Oblania.Data.Services;
  using Oblania.MockUp.Modules.InstallationDetail;
  using System.Collections.ObjectModel;
  using GalaSoft.MvvmLight.Messaging;

  public partial class ControlLampsViewModel : EmptyViewModel, IViewModel {
    #region Events

    // hack for creating bool on selection of item for button change
    public event Action<bool> SelectionChanged;
    #endregion Events
    #region Instance Fields

    /// <summary>
    /// Used for group messages from other senders and for reporting publish failures.
    /// </summary>
    private IMessenger messenger;
    /// <summary>
    /// Builds the colour director, both content view models and the tree view during
    /// InitializeAsync.
    /// </summary>
    private readonly IDialogService2 lampViewModelFactory;
    /// <summary>
    /// Reloaded on Activate, told the current group's membership on every group change, and a
    /// source of OnLightContentChanged while active.
    /// </summary>
    private readonly ControlContext lightingService;
    /// <summary>
    /// Its LampOperations carry out the power changes made through IsOn.
    /// </summary>
    private readonly AppContext deviceControl;
    private readonly IPersistenceService persistenceService;

    /// <summary>
    /// Performs the publish and reports the result through OnResult, which is handled only while
    /// active.
    /// </summary>
    private readonly InstallationDetailModuleViewModel installationDetail;

    private Location location;

    private ICommand pushStagedContentCommand;
    private FilterableTreeViewModel listViewModel;
    private bool itemSelected;
    private ICommand publishCommand;
    private ICommand cancelStagedChangesCommand;
    private ICommand _RevertToLastPublishedStateCommand;
    private ICommand updateDefaultsCommand;
    private bool isPreviewDifferent;
    private Group _SelectedGroup;
    /// <summary>
    /// Stops Activate and Deactivate from subscribing or unsubscribing twice. While it is true,
    /// SetCurrentGroup also loads the group's default content.
    /// </summary>
    private bool isActivated;
    private ColorDirectorViewModel colorDirector;
    private ContentViewModel _StagedLightContentViewModel;
    private ContentViewModel lastPublishedContent;
    /// <summary>
    /// Set once by InitializeAsync and consumed by the first read of DisplayPopup.
    /// </summary>
    private bool showPopup;

    #endregion Instance Fields

    #region Instance Properties
    /// <summary>
    /// Remembered on/off state for each group; created in InitializeAsync. Refreshes always write
    /// true here; only the IsOn setter can write false.
    /// </summary>
    private Dictionary<Group, bool> _devices;

    /// <summary>
    /// The getter can change state: a group not yet in `_devices` is added as on. With no group
    /// selected the getter always reports true.
    /// </summary>
    public bool IsOn {
      get {
        if (_SelectedGroup != null) {
          if (_devices.Keys.Contains(_SelectedGroup)) {
            return _devices[_SelectedGroup];

          } else {
            _devices.Add(_SelectedGroup, true);
            return true;
          }
        } else {
          return true;
        }
      }

      // Ignored when no group is selected. SetGroupPower starts the lamp update before the new
      // value is recorded for the group.
      set {
        if (_SelectedGroup != null) {
          SetGroupPower(value);
          if (_devices.Keys.Contains(_SelectedGroup)) {
            _devices[_SelectedGroup] = value;
          } else {
            _devices.Add(_SelectedGroup, value);
          }
        }
      }
    }

    public bool IsActivated {
      get {
        return isActivated;
      }
    }

    public bool IsPreviewStateDifferentFromPublished {
      get {
        return isPreviewDifferent;
      }
      set {
        isPreviewDifferent = value;
        RaisePropertyChanged(() => IsPreviewStateDifferentFromPublished);
      }
    }

    public ContentViewModel StagedLightContentViewModel {
      get {
        return _StagedLightContentViewModel;
      }

      set {
        _StagedLightContentViewModel = value;
        RaisePropertyChanged(() => StagedLightContentViewModel);
      }
    }

    public ContentViewModel LastPublishedLightContentViewModel {
      get {
        return lastPublishedContent;
      }

      set {
        lastPublishedContent = value;
        RaisePropertyChanged(() => LastPublishedLightContentViewModel);
      }
    }

    public ColorDirectorViewModel ColorDirectorDisplay {
      get {
        return colorDirector;
      }
    }

    public ICommand PushStagedContentCommand {
      get {
        return pushStagedContentCommand;
      }
    }

    private void ReloadServiceState() {
      lightingService.ReloadState();
    }
    public ICommand RevertToLastPublishedStateCommand {
      get {
        return _RevertToLastPublishedStateCommand;
      }
    }

    public ICommand PublishCommand {
      get {
        return publishCommand;
      }
    }

    public ICommand CancelStagedChangesCommand {
      get {
        return cancelStagedChangesCommand;
      }
    }

    public ICommand UpdateDefaultsCommand {
      get {
        return updateDefaultsCommand;
      }
    }

    public FilterableTreeViewModel ListViewModel {
      get {
        return listViewModel;
      }
    }

    /// <summary>
    /// Each assignment re-enables lamp updates on the colour director. It then raises
    /// SelectionChanged before the property notification.
    /// </summary>
    public bool ItemSelected {
      get {
        return itemSelected;
      }
      set {
        itemSelected = value;
        colorDirector.AllowLampUpdates = true;
        RaiseSelectionChanged(itemSelected);
        RaisePropertyChanged(() => ItemSelected);
      }
    }

    /// <summary>
    /// Returns true only on the first read after InitializeAsync; every later read returns false.
    /// </summary>
    public bool DisplayPopup {
      get {
        if (showPopup) {
          showPopup = false;
          return true;
        } else {
          return false;
        }
      }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Sets up no dependencies; only the other constructor supplies what InitializeAsync and
    /// Activate use.
    /// </summary>
    public ControlLampsViewModel() {

    }

    /// <summary>
    /// Only stores the dependencies; nothing is loaded until InitializeAsync.
    /// </summary>
    public ControlLampsViewModel(
          IMessenger messenger,
          IDialogService2 lampViewModelFactory,
          Location location,
          AppContext deviceControl,
          ControlContext lightingService,
          IPersistenceService persistenceService,
          InstallationDetailModuleViewModel installationDetail
    ){
      this.messenger = messenger;
      this.lampViewModelFactory = lampViewModelFactory;
      this.lightingService = lightingService;
      this.deviceControl = deviceControl;
      this.persistenceService = persistenceService;
      this.location = location;
      this.installationDetail = installationDetail;
    }
    #endregion

    #region Methods
    private void RaiseSelectionChanged(bool selected) {
      var handler = this.SelectionChanged;
      if (handler != null) {
        handler(selected);
      }
    }
    /// <summary>
    /// The colour director is created first because SetCurrentGroup, which the group loop below
    /// reaches, calls into it.
    /// </summary>
    public async Task InitializeAsync() {

      colorDirector = await this.lampViewModelFactory.GetColorDirectorViewModelAsync(this.location, this.lightingService, ColorDirectorViewModel.ColorDirectorModes.Device, this.deviceControl, false);
      StagedLightContentViewModel = await this.lampViewModelFactory.GetNewLightContentViewModel();
      LastPublishedLightContentViewModel = await this.lampViewModelFactory.GetNewLightContentViewModel();

      pushStagedContentCommand = new RelayCommand(OnPushStagedContent);
      publishCommand = new RelayCommand(OnPublish);
      _RevertToLastPublishedStateCommand = new RelayCommand(OnRevert);
      updateDefaultsCommand = new RelayCommand(OnUpdateDefaults);

      colorDirector.AllowLampUpdates = true;
      colorDirector.IsOn = true;

      showPopup = true;
      isActivated = false;
      IsPreviewStateDifferentFromPublished = false;

      // Tree View 
      // Populate Tree View with Locations & Groups
      listViewModel = await lampViewModelFactory.GetFilterableTreeViewModelAsync();

      // Here itemSelected and isActivated are still false, so each call only makes the group
      // current. The last org group ends up selected.
      foreach (Group group in this.location.OrgGroups) {
        this.RefreshGroupLamps(@group);
      }
      listViewModel.SelectionChanged += UpdateSelectionState;

      _devices = new Dictionary<Group, bool>();

      #region Event Subscriptions

      // Register to receive Tree View changes
      messenger.Register<MessageDefinitions.GroupSelectedMessage>(this, OnGroupChangedMessage);
      messenger.Register<MessageDefinitions.GroupAddedMessage>(this, OnGroupSelectedMessage);

      #endregion
    }

    /// <summary>
    /// A group is made current only when exactly one node is selected and it is a GroupTreeItem.
    /// Zero nodes, several nodes or a non-group node clear ItemSelected and leave the current group
    /// as it was.
    /// </summary>
    private void UpdateSelectionState() {

      IEnumerable<FilterableTreeItem> selectedNodes = listViewModel.GetSelectedItems();

      if (selectedNodes.Count() != 1) {
        this.ItemSelected = false;
      } else {
        FilterableTreeItem node = selectedNodes.FirstOrDefault();

        if (node != null && node is GroupTreeItem) {
          SetCurrentGroup((node as GroupTreeItem).Group);
          ItemSelected = true;
        } else {
          ItemSelected = false;
        }
      }
      ColorDirectorDisplay.IsOn = true;
    }

    /// <summary>
    /// Uses the group's default content and lets the colour director update lamps.
    /// </summary>
    private void RevertToDefaultContent() {
      ShowLightContent(_SelectedGroup.GetDefaultLightContent(), true);
    }

    private void OnLightContentChanged(LightContent content) {
      ApplyLightContentToGroup(content);
    }

    /// <summary>
    /// Messages tagged with this instance are ignored, so only other senders cause a refresh.
    /// </summary>
    private void OnGroupChangedMessage(MessageDefinitions.GroupSelectedMessage message) {
      if (message.Tag != this)
        RefreshGroupLamps(message.Group2);
    }

    /// <summary>
    /// For a non-null group from another sender, this removes that group's node from the tree.
    /// </summary>
    private void OnGroupSelectedMessage(MessageDefinitions.GroupAddedMessage message) {
      if (message.Tag != this && message.Group != null) {
        SelectGroupTreeItem(message.Group);
      }
    }

    /// <summary>
    /// With no tree item selected, the group simply becomes current. With an item selected, only
    /// the current group is refreshed: its current content is staged and it is marked on.
    /// </summary>
    private async void RefreshGroupLamps(Group g) {
      if (itemSelected == false) {
        SetCurrentGroup(g);

        // setting to allowlampupdates will enable the lamp controls of the dimming control
        colorDirector.AllowLampUpdates = true;
      } else {
        if (!g.Equals(_SelectedGroup)) return;

        ApplyStagedLightContent(g.GetCurrentLightContent());

        if (_devices.Keys.Contains(_SelectedGroup)) {
          _devices[_SelectedGroup] = true;
        } else {
          _devices.Add(_SelectedGroup, true);
        }
        RaisePropertyChanged(() => IsOn);
      }

      RaisePropertyChanged(() => IsOn);
    }

    /// <summary>
    /// Searches only the direct children of the root node and removes the first match; nothing
    /// happens if the group is not there.
    /// </summary>
    private void SelectGroupTreeItem(Group group) {
      ObservableCollection<FilterableTreeItem> items = new ObservableCollection<FilterableTreeItem>(this.listViewModel.RootNode.Children.Where(child => child is GroupTreeItem && (child as GroupTreeItem).Group.Equals(group)));

      if (items != null && items.Count >= 1) {
        this.listViewModel.RemoveNode(items[0]);
      }
    }

    /// <summary>
    /// Sets IsOn on the passed content object itself before staging it, then recomputes the preview
    /// difference.
    /// </summary>
    private void ApplyStagedLightContent(LightContent incomingLightContent) {
      incomingLightContent.IsOn = true;
      StagedLightContentViewModel.LightContent = incomingLightContent;

      UpdatePreviewDifference();
    }

    /// <summary>
    /// Runs while active through the lighting service event. It stages the content and loads it
    /// into the colour director with different flags than ShowLightContent; the title is not
    /// copied.
    /// </summary>
    private void ApplyLightContentToGroup(LightContent incomingLightContent) {
      StagedLightContentViewModel.LightContent = incomingLightContent;
      colorDirector.LoadLightContent(_SelectedGroup, incomingLightContent, false, true);

      UpdatePreviewDifference();
    }

    /// <summary>
    /// Copies the content's title into the staged view model as well, then loads the content into
    /// the colour director for the current group.
    /// </summary>
    private void ShowLightContent(LightContent incomingLightContent, bool allowLampUpdate = false) {
      StagedLightContentViewModel.LightContent = incomingLightContent;
      StagedLightContentViewModel.Title = incomingLightContent.Title;

      colorDirector.LoadLightContent(_SelectedGroup, incomingLightContent, allowLampUpdate, false);

      UpdatePreviewDifference();
    }

    /// <summary>
    /// Staged and published differ when the XY point, intensity or white spectrum differ; titles
    /// are not compared.
    /// </summary>
    private void UpdatePreviewDifference() {
      if (StagedLightContentViewModel.XYPoint != LastPublishedLightContentViewModel.XYPoint ||
          StagedLightContentViewModel.XYPoint != LastPublishedLightContentViewModel.XYPoint ||
          StagedLightContentViewModel.Intensity != LastPublishedLightContentViewModel.Intensity ||
          StagedLightContentViewModel.WhiteSpectrum != LastPublishedLightContentViewModel.WhiteSpectrum) {
        IsPreviewStateDifferentFromPublished = true;
      } else {
        IsPreviewStateDifferentFromPublished = false;
      }

    }

    /// <summary>
    /// "Last published" is taken to be the group's default content.
    /// </summary>
    private void LoadLastPublishedContent() {
      LightContent groupsDefaultContent = _SelectedGroup.GetDefaultLightContent();
      LastPublishedLightContentViewModel.LightContent = groupsDefaultContent;
    }
    /// <summary>
    /// Returns false if either side is null, even if both are. Otherwise it compares white
    /// spectrum, X, Y and intensity.
    /// </summary>
    private bool AreContentsEqual(LightContent item1, LightContent item2) {
      if (item1 == null || item2 == null) {
        return false;
      }
      return item1.WhiteSpectrum == item2.WhiteSpectrum &&
        item1.XValue == item2.XValue &&
        item1.YValue == item2.YValue &&
        item1.Intensity == item2.Intensity;

    }


    /// <summary>
    /// Null only clears the field; the colour director and the lighting service keep the previous
    /// group. Otherwise the colour director is told first, then the lighting service after the
    /// field is set.
    /// </summary>
    public void SetCurrentGroup(Group group) {
      if (group == null) {
        _SelectedGroup = null;
      } else {
        colorDirector.SetCurrentGroup(group);

        _SelectedGroup = group;
        lightingService.SetLocationGroupMembership(_SelectedGroup);

        // The published view model gets the default content. The staged view model gets it twice,
        // and ShowLightContent runs last so the title and the colour director reflect it.
        if (isActivated) {

          LastPublishedLightContentViewModel.LightContent = _SelectedGroup.GetDefaultLightContent();

          ApplyStagedLightContent(_SelectedGroup.GetDefaultLightContent());
          ShowLightContent(_SelectedGroup.GetDefaultLightContent(), false);
          this.RaisePropertyChanged(() => IsOn);
        }
      }
    }

    /// <summary>
    /// The service state is reloaded before the handlers are attached; the colour director is
    /// activated last.
    /// </summary>
    public virtual void Activate() {

      if (isActivated)
        return;

      isActivated = true;

      ReloadServiceState();

      #region Event Subscriptions

      this.installationDetail.OnResult += OnDefaultStateToggled;

      this.lightingService.OnLightContentChanged += OnLightContentChanged;

      this.colorDirector.StateChanged += RefreshGroupOnStates;

      this.colorDirector.Activate();

      #endregion
    }
    /// <summary>
    /// Undoes Activate in the same order and clears the flag only at the end.
    /// </summary>
    public void Deactivate() {
      if (!isActivated)
        return;
      this.installationDetail.OnResult -= OnDefaultStateToggled;

      // Unsubscribe from Event Subscriptions
      this.lightingService.OnLightContentChanged -= OnLightContentChanged;

      this.colorDirector.StateChanged -= RefreshGroupOnStates;

      this.colorDirector.Deactivate();

      isActivated = false;
    }

    /// <summary>
    /// Deactivating first detaches the event handlers before the messenger registrations and the
    /// base cleanup are removed.
    /// </summary>
    public override void Cleanup() {
      this.Deactivate();

      // Unregister from Messages
      messenger.Unregister<MessageDefinitions.GroupSelectedMessage>(this, OnGroupChangedMessage);
      messenger.Unregister<MessageDefinitions.GroupAddedMessage>(this, OnGroupSelectedMessage);

      base.Cleanup();
    }

    /// <summary>
    /// Does nothing without a selected group. Switching on sends the staged intensity; switching
    /// off sends 0.0. The wait cursor stays until the awaited update returns.
    /// </summary>
    private async void SetGroupPower(bool power) {
      if (_SelectedGroup == null)
        return;

      var stagedLightContent = new LightContent(StagedLightContentViewModel.LightContent);
      stagedLightContent.Intensity = power ? StagedLightContentViewModel.LightContent.Intensity : default(double);

      stagedLightContent.IsOn = power;

      Mouse.OverrideCursor = Cursors.Wait;
      if (power) {
        await deviceControl.LampOperations.UpdateLampAsync(_SelectedGroup, StagedLightContentViewModel.LightContent.Intensity, power, false, 0, 3);
      } else
        await deviceControl.LampOperations.UpdateLampAsync(_SelectedGroup, 0.0, power, false, 0, 3);


      Mouse.OverrideCursor = null;

    }

    /// <summary>
    /// The selected group is appended after its descendants. For example, group A with descendants
    /// B and C gives [B, C, A]; each is staged in turn, so A's current content is the one left
    /// staged. Every group in the list is marked on.
    /// </summary>
    private void RefreshGroupOnStates() {
      List<Group> groups = _SelectedGroup.OrgDescendants.ToList();
      groups.Add(_SelectedGroup);

      foreach (Group group in groups) {
        ApplyStagedLightContent(group.GetCurrentLightContent());

        if (group != null) {
          if (_devices.Keys.Contains(group)) {
            _devices[group] = true;
          } else {
            _devices.Add(group, true);
          }
          RaisePropertyChanged(() => IsOn);
        }

        RaisePropertyChanged(() => IsOn);
      }
    }

    /// <summary>
    /// Re-shows whatever is staged with lamp updates allowed, which pushes it to the colour
    /// director.
    /// </summary>
    private void ResetStagedContent() {
      ShowLightContent(StagedLightContentViewModel.LightContent, true);
    }

    /// <summary>
    /// Acts only on a successful result. A default of type DimmingCurve is staged directly, then
    /// the published view model and the display are both reset to the default content.
    /// </summary>
    private void OnDefaultStateToggled(bool published) {
      if (published) {
        if (_SelectedGroup.DefaultLightContent != null && _SelectedGroup.DefaultLightContent.ContentType == LightContent.ContentTypes.DimmingCurve) {
          StagedLightContentViewModel.LightContent = _SelectedGroup.DefaultLightContent;
        }
        LoadLastPublishedContent();
        ShowLightContent(_SelectedGroup.GetDefaultLightContent(), false);
      }
    }

    /// <summary>
    /// Steps in order: begin publish, save the location, build the device set on a worker thread,
    /// log the event, publish. Any exception sends an error view model message and then the
    /// exception itself.
    /// </summary>
    private async void PublishGroupAsync() {
      try {
        installationDetail.BeginPublish();
        // Replaced by the factory result inside Task.Run before it is used.
        DeviceSet deviceSet = new DeviceSet();

        await this.persistenceService.SaveLocationAsync(this.location, true);

        await Task.Run(() => { deviceSet = DeviceSetFactory.Create(_SelectedGroup); });

        this.persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Publish this Group, " + _SelectedGroup.Name + " " + _SelectedGroup.Id, location, null);
        await installationDetail.PublishAsync(deviceSet, false, true);
      } catch (Exception ex) {
        messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(messenger) });
        messenger.Send(new MessageDefinitions.ExceptionMessage { Error = ex });
      }
    }

    /// <summary>
    /// After preparing the group, it is re-selected; while active this reloads its default content
    /// into both view models.
    /// </summary>
    private void PrepareDefaultState() {
      _SelectedGroup.PrepareForDefaultStatePublish();
      SetCurrentGroup(_SelectedGroup);
    }

    /// <summary>
    /// This handler and the three after it ignore the command parameter.
    /// </summary>
    private void OnPushStagedContent(object obj) {
      ResetStagedContent();
    }

    private void OnPublish(object obj) {
      PublishGroupAsync();
    }

    private void OnRevert(object obj) {
      RevertToDefaultContent();
    }

    private void OnUpdateDefaults(object obj) {
      PrepareDefaultState();
    }

    #endregion Methods
  }
}
