/*
 * Builds the application's screens and dialogs on request, handing each one the shared services
 * this factory holds. Almost every Create method constructs a view model and passes it through
 * ExecuteAsync, which awaits its Load before returning it, so those callers receive a loaded
 * screen. CreateInstallationDetailAsync assembles the largest screen: it creates the connection
 * first, then the sidebar and the child screens that share it, and loads the parent last. The
 * factory passes itself into several screens, so they can request further screens from it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Modules.Publish;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.Organization;
using Oblania.MockUp.Modules.Syncing;
using Oblania.MockUp.Modules.SettingsControl;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.LightContentControl;

/// <summary>
/// Viewmodel factory for mainwindow navigation to the requested viewmodel
/// </summary>
public partial class ViewModelFactory : IDialogService2
{
    #region Fields

    /// <summary>
    /// Set once by the constructor and never reassigned; each screen built below receives whichever
    /// of these its constructor takes.
    /// </summary>
    private readonly IPersistenceService persistenceService;
    private readonly IDialogService modelBuilder;
    private readonly BuildingTypeProviderBase dialogService;
    private readonly IMessenger messenger;
    private readonly IDataService pageFactory;
    private readonly ConnectionOpenerBase navigator;
    private readonly ApplicationService applicationService;

    #endregion

    #region Constructors

    /// <summary>
    /// Only stores the seven dependencies; nothing is built or loaded until a Create method runs.
    /// </summary>
    public ViewModelFactory(BuildingTypeProviderBase dialogService,
        IDialogService modelBuilder,
        IMessenger messenger,
        ApplicationService applicationService,
        IDataService pageFactory,
        ConnectionOpenerBase navigator,
        IPersistenceService persistenceService)
    {
        this.persistenceService = persistenceService;
        this.modelBuilder = modelBuilder;
        this.dialogService = dialogService;
        this.messenger = messenger;
        this.applicationService = applicationService;
        this.pageFactory = pageFactory;
        this.navigator = navigator;
    }

    #endregion

    #region IDialogService2

    /// <summary>
    /// Every screen goes through here so that it is loaded before the caller gets it.
    /// </summary>
    async Task<TViewModel> ExecuteAsync<TViewModel>(TViewModel viewModel)
        where TViewModel : IViewModel
    {
        // Loading runs the view model's own InitializeAsync; its navigation goes through the
        // messenger it was built with.
        await viewModel.Load();

        return viewModel;
    }

    /// <summary>
    /// Unlike the other methods, this one builds the tree item without ExecuteAsync, so no Load is
    /// awaited; the async signature only wraps the new item in a completed task.
    /// </summary>
    public async Task<PublishRetryTreeItem> CreateRetryTreeItemAsync(Device device, AppContext appContext, FilterableTreeItem parent)
    {
        return new PublishRetryTreeItem(this.messenger, device, appContext, parent);
    }

    public async Task<PublishViewModel> CreatePublishViewModelAsync(Location location, AppContext appContext, IPersistenceService persistenceService)
    {
        // The screen is loaded before the StatusChanged handler below is attached, so a status
        // raised during Load sends no FlagMessage; the persistence service argument, not the field
        // of the same name, is handed to the screen.
        var publishVm = (await ExecuteAsync(new PublishViewModel(this, location, appContext, persistenceService)));

        // The screen's end (published, or its failures ignored) is its StatusChanged: the main window then closes
        // the publish modal, and the caller's own StatusChanged handler reloads the installation. The screen raises
        // no other requests (its find-me dialog is its own).
        publishVm.StatusChanged += status => this.messenger.Send(new MessageDefinitions.FlagMessage());

        return publishVm;
    }

    public async Task<GeneralErrorViewModel> CreateGeneralErrorAsync()
    {
        // The three overloads differ only in how many constructor arguments they forward; each one
        // gets the factory's messenger.
        return (await ExecuteAsync(new GeneralErrorViewModel(messenger)));
    }

    public async Task<GeneralErrorViewModel> CreateGeneralErrorAsync(string title, string contextLine1, string contextLine2)
    {
        return (await ExecuteAsync(new GeneralErrorViewModel(messenger, title, contextLine1, contextLine2)));
    }

    public async Task<GeneralErrorViewModel> CreateGeneralErrorAsync(string title, string contextLine1, string contextLine2, Action action)
    {
        return (await ExecuteAsync(new GeneralErrorViewModel(messenger, title, contextLine1, contextLine2, action)));
    }


    /// <summary>
    /// Takes the same arguments as the last error overload, including the action, but builds the
    /// success screen.
    /// </summary>
    public async Task<GeneralSuccessViewModel> CreateGeneralSuccessAsync(string title, string contextLine1, string contextLine2, Action action)
    {
        return (await ExecuteAsync(new GeneralSuccessViewModel(messenger, title, contextLine1, contextLine2, action)));
    }

    /// <summary>
    /// Button captions default to CANCEL and TRY AGAIN; this constructor takes them before the
    /// messenger, unlike the error screens above.
    /// </summary>
    public async Task<OperationErrorViewModel> CreateOperationErrorAsync(string title, string contextLine1, string contextLine2, string cancelContent = "CANCEL", string againContent = "TRY AGAIN")
    {
        return (await ExecuteAsync(new OperationErrorViewModel(title, contextLine1, contextLine2, cancelContent, againContent, messenger)));
    }

    /// <summary>
    /// Same arguments and defaults as CreateOperationErrorAsync, but builds the main-window
    /// variant.
    /// </summary>
    public async Task<OperationErrorViewModelMainWindow> CreateOperationErrorWindowAsync(string title, string contextLine1, string contextLine2, string cancelContent = "CANCEL", string againContent = "TRY AGAIN")
    {
        return (await ExecuteAsync(new OperationErrorViewModelMainWindow(title, contextLine1, contextLine2, cancelContent, againContent, messenger)));
    }


    /// <summary>
    /// The options move after the button captions in the constructor call, so the two argument
    /// orders differ; OK is the default confirm caption.
    /// </summary>
    public async Task<ResolveAmbiguityViewModel> CreateResolveAmbiguityAsync(string title, string contextLine1, string contextLine2, string image, IEnumerable<string> options, string cancelContent = "CANCEL", string okContent = "OK")
    {
        return (await ExecuteAsync(new ResolveAmbiguityViewModel(title, contextLine1, contextLine2, image, cancelContent, okContent, options, messenger)));
    }

    /// <summary>
    /// The wait screen, like the set-default-mode screen below, is built without the messenger or
    /// any service.
    /// </summary>
    public async Task<WaitMessageViewModel> CreateWaitMessageAsync(string title, string message)
    {
        return (await ExecuteAsync(new WaitMessageViewModel(title, message)));
    }

    public async Task<InstallationSyncViewModel> CreateDefaultModelAsync()
    {
        // Receives the factory itself, so the sync screen can request further screens through it.
        return (await ExecuteAsync(new InstallationSyncViewModel(messenger, this, applicationService, persistenceService)));
    }

    public async Task<InstallationDetailModuleViewModel> CreateInstallationDetailAsync(Location location, IPersistenceService persistenceService, int installationId, User user)
    {
        // The caller's persistence service, installation id and user go straight to the
        // constructor; the remaining parts are filled in after construction.
        InstallationDetailModuleViewModel detail = new InstallationDetailModuleViewModel(applicationService, messenger, this, navigator, location, persistenceService, installationId, user);
        // The connection is created first because the sidebar, publish, organization and device
        // settings screens all receive it.
        detail.Connection = CreateConnection(user);
        detail.Gateway = new DeviceController();
        detail.Sidebar = await navigator.OpenAsync(location, detail, detail.Connection);
        // Each child comes back already loaded, one after another, so an exception in any of them
        // stops the rest, and detail is never loaded.
        detail.PublishScreen = await CreatePublishViewModelAsync(location, detail.Connection, persistenceService);
        // detail itself is passed as the detail commands for the organization screen, and again
        // below for the device settings screen.
        detail.OrganizationViewModel = await CreateOrganizationAsync(location, detail.Connection, persistenceService, detail);
        detail.CreateChildScreens(await CreateDeviceSettingsAsync(location, detail, detail.Connection));
        // detail is loaded last, only after all of its parts are assigned.
        return (await ExecuteAsync(detail));
    }

    public async Task<CreateAccountViewModel> CreateNewAccountAsync()
    {
        return (await ExecuteAsync(new CreateAccountViewModel(applicationService)));
    }

    public async Task<LogInViewModel> CreateLogInAsync()
    {
        return (await ExecuteAsync(new LogInViewModel(applicationService)));
    }

    public async Task<OblaniaSyncViewModel> CreateSyncAsync(IMessenger mm)
    {
        // Uses the messenger the caller passes in, not the factory's own.
        var masterDetailViewModel = (await ExecuteAsync(new OblaniaSyncViewModel(applicationService, mm, persistenceService)));

        return masterDetailViewModel;
    }

    public async Task<SetDefaultModeViewModel> CreateSetDefaultModeAsync()
    {
        return (await ExecuteAsync(new SetDefaultModeViewModel()));
    }

    public async Task<InstallationListViewModel> CreateInstallationListAsync(IPersistenceService persistenceService)
    {
        // The list screen gets pageFactory and the factory itself, plus the caller's persistence
        // service rather than the field.
        var ilvm = (await ExecuteAsync(new InstallationListViewModel(pageFactory, messenger, persistenceService, applicationService, this)));

        return ilvm;
    }

    public async Task<WiredHubProvisioningViewModel> CreateWiredHubProvisioningAsync()
    {
        // Receives the factory's own persistence service, messenger and application service, along
        // with the factory itself.
        return (await ExecuteAsync(new WiredHubProvisioningViewModel(this, persistenceService, messenger, applicationService)));
    }

    public async Task<OrganizationViewModel> CreateOrganizationAsync(Location location, AppContext appContext, IPersistenceService persistenceService, IInstallationDetailCommands detailCommands)
    {
        // The screen sends its navigation (ViewModelMessage) on the messenger it is given itself.
        return (await ExecuteAsync(new OrganizationViewModel(messenger, this, location, appContext, persistenceService, detailCommands)));
    }

    /// <summary>
    /// Unlike the organization builder, this one takes no persistence service argument and uses the
    /// factory's field instead.
    /// </summary>
    public async Task<DeviceSettingsViewModel> CreateDeviceSettingsAsync(Location location, IInstallationDetailCommands detailCommands, AppContext appContext)
    {
        // The screen takes the messenger, the factory and the persistence service itself; it raises no upgrade request.
        return (await ExecuteAsync(new DeviceSettingsViewModel(messenger, this, location, detailCommands, appContext, persistenceService)));
    }
    #endregion
}
