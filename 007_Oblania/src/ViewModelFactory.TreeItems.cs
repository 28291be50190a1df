/*
 * Builds the application's screens, dialogs and tree rows, each behind an awaitable factory
 * method. Screens and dialogs are constructed and handed to ExecuteAsync, and its result is what
 * the caller gets. Tree rows and a few screens are constructed and then awaited on their own
 * RefreshAsync, InitializeAsync or LoadContentAsync, so they are returned only after that call
 * completes. Most constructors receive the factory's shared messenger, and many also receive the
 * factory itself, so the new object can later ask this same factory for further items or dialogs.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.LightContentControl;
using Oblania.MockUp.Modules.MasterGroupControl;
using Oblania.MockUp.Modules.Organization;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.MockUp.UI;
using Oblania.MockUp.Modules.ZigbeePrompt;

public partial class ViewModelFactory : IDialogService2
{
    /// <summary>
    /// The login screen gets the shared messenger and this factory; nothing else is needed to build
    /// it.
    /// </summary>
    public async Task<LogInModuleViewModel> CreateLogInModuleAsync()
    {
        return await ExecuteAsync(new LogInModuleViewModel(messenger, this));
    }

    /// <summary>
    /// The main window builds its installation root module with its own persistence service.
    /// </summary>
    public async Task<InstallationRootModuleViewModel> CreateInstallationRootModuleAsync(IPersistenceService persistenceService)
    {
        // The persistence service comes from the caller here, whereas the ZigBee prompt below uses
        // the factory's own persistenceService field.
        return await ExecuteAsync(new InstallationRootModuleViewModel(this, messenger, persistenceService));
    }

    public async Task<DeviceEntryViewModel> CreateDeviceEntryAsync(Device device)
    {
        // Device entries receive only the device, with neither messenger nor factory.
        return await ExecuteAsync(new DeviceEntryViewModel(device));
    }

    // The common tree's items, the common dialogs and the light content screens.

    public async Task<FilterableTreeViewModel> CreateFilterableTreeViewAsync()
    {
        // Unlike most screens in this file, the tree does not go through ExecuteAsync; it is
        // initialized directly and returned once InitializeAsync has finished.
        var semiOrganizedFilterableTreeViewModel = new FilterableTreeViewModel();
        await semiOrganizedFilterableTreeViewModel.InitializeAsync();

        return semiOrganizedFilterableTreeViewModel;
    }

    /// <summary>
    /// The row is refreshed once before it is returned, so the caller receives it only after that
    /// first refresh completes; showChildren and isSelectable default to true.
    /// </summary>
    public async Task<GroupTreeItem> CreateGroupTreeItemAsync(Group group, AppContext appContext, FilterableTreeItem parent, bool showChildren = true, bool isSelectable = true)
    {
        var groupTreeItem = new GroupTreeItem(messenger, this, group, appContext, parent, showChildren, isSelectable);
        await groupTreeItem.RefreshAsync();

        return groupTreeItem;
    }

    /// <summary>
    /// This variant takes no AppContext, and its constructor receives null in the position between
    /// parent and showChildren; otherwise it is built and refreshed like the plain group row.
    /// </summary>
    public async Task<EnhancedGroupTreeItem> CreateEnhancedGroupTreeItemAsync(Group group, FilterableTreeItem parent, bool showChildren = true, bool isSelectable = true)
    {
        var enhancedGroupTreeItem = new EnhancedGroupTreeItem(messenger, this, group, parent, null, showChildren, isSelectable);
        await enhancedGroupTreeItem.RefreshAsync();

        return enhancedGroupTreeItem;
    }

    /// <summary>
    /// Same build-then-refresh sequence as the group row, with the scene state passed through
    /// unchanged to the row.
    /// </summary>
    public async Task<SceneStateTreeItem> CreateSceneStateTreeItemAsync(Group group, AppContext appContext, FilterableTreeItem parent, SceneStateWrapper sceneState, bool showChildren = true, bool isSelectable = true)
    {
        var sceneStateTreeItem = new SceneStateTreeItem(messenger, this, group, appContext, parent, sceneState, showChildren, isSelectable);
        await sceneStateTreeItem.RefreshAsync();

        return sceneStateTreeItem;
    }

    /// <summary>
    /// Lamp rows are DeviceTreeItemWrapper instances that get the messenger but not the factory;
    /// value defaults to 30 and is handed straight to the constructor.
    /// </summary>
    public async Task<DeviceTreeItemWrapper> CreateLampItemAsync(Lamp lamp, AppContext appContext, FilterableTreeItem parent, ushort value = 30)
    {
        var lampTreeItem = new DeviceTreeItemWrapper(messenger, lamp, appContext, parent, value);
        await lampTreeItem.RefreshAsync();

        return lampTreeItem;
    }

    public async Task<G2LinearTreeItem> CreateSatelliteItemAsync(Satellite satellite, AppContext appContext, FilterableTreeItem parent, Group group = null)
    {
        // The row type here is G2LinearTreeItem; when group is omitted, null is passed on.
        // CreateSatelliteTreeItemAsync further down builds a different row type for a satellite.
        var satelliteTreeItem = new G2LinearTreeItem(messenger, satellite, appContext, parent, group);
        await satelliteTreeItem.RefreshAsync();

        return satelliteTreeItem;
    }

    public async Task<SceneSettingsViewModel> CreateSceneSettingsAsync(Scene scene)
    {
        return (await ExecuteAsync(new SceneSettingsViewModel(messenger, scene)));
    }

    /// <summary>
    /// The category detail gets the messenger and this factory; the ControlContext and the director
    /// mode are forwarded unchanged.
    /// </summary>
    public async Task<CategoryDetailViewModel> CreateCategoryDetailViewModel(LightContentCategory category,
                                                                             ControlContext lightContentService,
                                                                             ColorDirectorViewModel.ColorDirectorModes colorDirector)
    {
        return await ExecuteAsync(new CategoryDetailViewModel(messenger, this, category, lightContentService, colorDirector));
    }

    public async Task<CategoryOverviewViewModel> CreateCategoryOverviewViewModel(ControlContext lightContentService)
    {
        // Neither this overview nor the light content module below receives the messenger, only
        // the factory.
        return await ExecuteAsync(new CategoryOverviewViewModel(this, lightContentService));
    }

    public async Task<LightContentModuleViewModel> CreateLightContentModuleViewModel(ControlContext lightContentService,
                                                                                     ColorDirectorViewModel.ColorDirectorModes colorDirector)
    {
        return await ExecuteAsync(new LightContentModuleViewModel(this, lightContentService, colorDirector));
    }

    /// <summary>The colour director over the shared lighting and the installation's connection, in the given mode, its content loaded.</summary>
    public async Task<ColorDirectorViewModel> GetColorDirectorViewModelAsync(Location location, ControlContext controlContext,
        ColorDirectorViewModel.ColorDirectorModes mode, AppContext appContext, bool thirdPartyOutputsEnabled)
    {
        // Every call constructs a new director, so nothing is reused between calls despite the Get
        // prefix. Its content is loaded with LoadContentAsync rather than through ExecuteAsync,
        // and the director is returned only after that load finishes.
        var colorDirector = new ColorDirectorViewModel(messenger, this, location, controlContext, appContext, mode, thirdPartyOutputsEnabled);
        await colorDirector.LoadContentAsync();
        return colorDirector;
    }

    public async Task<ContentViewModel> CreateContentViewModel()
    {
        return await ExecuteAsync(new ContentViewModel(messenger));
    }

    public async Task<ContentDetailViewModel> CreateContentDetailAsync(LightContent lightContent, ControlContext colors, ColorDirectorViewModel.ColorDirectorModes selection)
    {
        // The constructor takes the content, the ControlContext and the mode before the messenger
        // and the factory, an order that differs from most constructors here.
        return await ExecuteAsync(new ContentDetailViewModel(lightContent, colors, selection, messenger, this));
    }

    public async Task<CategoryViewModel> CreateCategoryAsync(LightContentCategory category)
    {
        return await ExecuteAsync(new CategoryViewModel(category));
    }

    public async Task<DestructiveConfirmationViewModel> CreateDestructiveConfirmationAsync(string title, string message,
        string cancelText, string confirmText, bool isDestructive)
    {
        // The title, message, both button texts and the isDestructive flag are passed through as
        // given.
        return await ExecuteAsync<DestructiveConfirmationViewModel>(new DestructiveConfirmationViewModel(messenger, title, message, cancelText, confirmText, isDestructive));
    }

    public async Task<KeypadTreeItem> BuildKeypadItemAsync(Keypad adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
    {
        // Keypad rows follow the pattern shared by the device rows below: messenger, device,
        // AppContext, parent, a settings flag and a ushort that defaults to 30, then one refresh
        // before return.
        var item = new KeypadTreeItem(messenger, adevice, aLocation, aParent, aSwitchToSettings, aTimeout);
        await item.RefreshAsync();
        return item;
    }

    /// <summary>The location screen's satellite and distributed controller rows (made as the keypad's above).</summary>
    public async Task<SatelliteTreeItem> CreateSatelliteTreeItemAsync(Satellite satellite, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true, ushort rebootDelay = 30)
    {
        // Built and refreshed like the keypad row, with registerForUpdates and rebootDelay passed
        // through unchanged.
        var item = new SatelliteTreeItem(messenger, satellite, appContext, parent, registerForUpdates, rebootDelay);
        await item.RefreshAsync();
        return item;
    }

    public async Task<DistributedControllerTreeItem> CreateDistributedControllerTreeItemAsync(DistributedController controller, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true)
    {
        // The same pattern again, with no ushort argument.
        var item = new DistributedControllerTreeItem(messenger, controller, appContext, parent, registerForUpdates);
        await item.RefreshAsync();
        return item;
    }

    public async Task<AnalogOutputTreeItem> BuildAnalogIoItemAsync(AnalogIoConfiguration adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
    {
        // Analog output rows are built from an AnalogIoConfiguration, with the same flag and
        // timeout defaults as the keypad row.
        var item = new AnalogOutputTreeItem(messenger, adevice, aLocation, aParent, aSwitchToSettings, aTimeout);
        await item.RefreshAsync();
        return item;
    }

    public async Task<DmxOutFixtureTreeItem> BuildDmxOutFixtureItemAsync(DmxOutFixture adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
    {
        var item = new DmxOutFixtureTreeItem(messenger, adevice, aLocation, aParent, aSwitchToSettings, aTimeout);
        await item.RefreshAsync();
        return item;
    }

    public async Task<DimmerTreeItem> BuildDimmerItemAsync(Dimmer adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
    {
        var item = new DimmerTreeItem(messenger, adevice, aLocation, aParent, aSwitchToSettings, aTimeout);
        await item.RefreshAsync();
        return item;
    }

    // Diagnostics, the device details, the pickers, the hub tree item and the control groups screen.
    /// <summary>The control groups tab's screen (ControlViewModel's GoToControlGroups).</summary>
    public async Task<MasterGroupControlViewModel> CreateMasterGroupControlViewModel(Location location, AppContext appContext)
    {
        // The control groups screen gets the messenger, this factory, the location and the
        // AppContext.
        return await ExecuteAsync(new MasterGroupControlViewModel(messenger, this, location, appContext));
    }
    #region N4 ViewModels

    public async Task<N4SelectorViewModel> CreateN4SelectorAsync(Location location, bool isEnabled, DiscoveryRange selection)
    {
        // The N4 selector starts from the caller's enabled flag and its current DiscoveryRange
        // selection.
        return await ExecuteAsync(new N4SelectorViewModel(location, messenger, isEnabled, selection));
    }
    #endregion
    #region Discovery ViewModels

    public async Task<DiscoveryRangeSelectorViewModel> CreateDiscoveryRangeSelectorAsync(DiscoveryRange selection)
    {
        return await ExecuteAsync(new DiscoveryRangeSelectorViewModel(messenger, selection));
    }
    #endregion
    public async Task<ZigbeePromptViewModel> CreateZigbeePromptAsync(ILampGateway lampGateway)
    {
        // The prompt uses the factory's persistenceService field, not one supplied by the caller,
        // and goes through ExecuteAsync like the other screens.
        var masterDetailViewModel = (await ExecuteAsync(new ZigbeePromptViewModel(lampGateway, messenger, persistenceService)));

        return masterDetailViewModel;
    }

    /// <summary>The installation screen's ZigBee prompt, monitoring the dongle's gateway.</summary>
    public async Task<ZigbeePromptViewModel> StartZigbeeAsync(ILampGateway lampGateway)
    {
        // Order matters here: monitoring is started only on the prompt the factory has finished
        // creating, and the caller receives the prompt after StartMonitoringAsync has completed.
        var prompt = await CreateZigbeePromptAsync(lampGateway);
        await prompt.StartMonitoringAsync();
        return prompt;
    }

    #region Filterable Tree ViewModels

    public async Task<TypeTreeItem> GetTypeTreeItemAsync(string name, FilterableTreeItem parent)
    {
        // Type rows take only a name and a parent, with neither messenger nor factory.
        var item = new TypeTreeItem(name, parent);
        await item.RefreshAsync();
        return item;
    }

    public async Task<SceneTreeItem> GetSceneTreeItemAsync(ControllerScene scene, FilterableTreeItem parent)
    {
        // Scene rows get this factory but not the messenger.
        var item = new SceneTreeItem(scene, parent, this);
        await item.RefreshAsync();
        return item;
    }

    public async Task<TagTreeItem> CreateTagTreeItemAsync(AppContext appContext, FilterableTreeItem parent, SceneStateWrapper sceneState, bool isSelectable = true)
    {
        var tagTreeItem = new TagTreeItem(messenger, this, appContext, parent, sceneState, isSelectable);
        await tagTreeItem.RefreshAsync();

        return tagTreeItem;
    }

    public async Task<SatelliteCloudTreeItem> CreateSatelliteCloudTreeItemAsync(SatelliteCloud satelliteCloud, AppContext appContext, FilterableTreeItem parent, bool addToParent = true, bool showChannelSelection = false, bool showSubItemsCount = true, bool showRemarks = true)
    {
        // Every display option is passed straight to the row's constructor. addToParent,
        // showSubItemsCount and showRemarks default to true, and showChannelSelection defaults to
        // false.
        var satelliteCloudTreeItem = new SatelliteCloudTreeItem(messenger, this, satelliteCloud, appContext, parent, addToParent, showChannelSelection, showSubItemsCount, showRemarks);
        await satelliteCloudTreeItem.RefreshAsync();

        return satelliteCloudTreeItem;
    }
    #endregion

    public async Task<DiagnosticsViewModel> CreateDiagnosticsAsync(Location location, IMessenger messenger, AppContext appContext, IPersistenceService persistenceService)
    {
        // The messenger parameter shadows the factory's field, so the diagnostics screen receives
        // the caller's messenger. The persistence service likewise comes from the caller rather
        // than from the factory.
        return await ExecuteAsync(new DiagnosticsViewModel(location, messenger, appContext, persistenceService, this));
    }

    public async Task<DetailsViewModel> CreateDetailsAsync(AppContext appContext)
    {
        // The details screen receives the shared messenger, the AppContext and this factory.
        return await ExecuteAsync(new DetailsViewModel(messenger, appContext, this));
    }
}
