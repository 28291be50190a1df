/*
 * Builds the view models for the installation, account, log-in, sync and default-mode screens:
 * each method constructs one with the factory's shared services and returns whatever awaiting
 * ExecuteAsync on it yields.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.Syncing;

public partial class ViewModelFactory : IDialogService2
{
    /// <summary>
    /// Persistence comes from the caller rather than the factory's own service, and the factory
    /// passes itself alongside the navigator.
    /// </summary>
    public async Task<InstallationDetailModuleViewModel> CreateInstallationDetailModuleViewModel(Location location,
                                                                                                 IPersistenceService persistence,
                                                                                                 int flags, User user)
    {
        return await ExecuteAsync(new InstallationDetailModuleViewModel(applicationService, messenger, this, navigator,
                                                                        location, persistence, flags, user));
    }

    public async Task<CreateAccountViewModel> CreateCreateAccountViewModel()
    {
        return await ExecuteAsync(new CreateAccountViewModel(applicationService));
    }

    public async Task<LogInViewModel> CreateLogInViewModel()
    {
        return await ExecuteAsync(new LogInViewModel(applicationService));
    }

    /// <summary>
    /// The messenger parameter hides the messenger field, so the sync view model gets the caller's
    /// messenger, while persistence comes from the persistenceService field.
    /// </summary>
    public async Task<OblaniaSyncViewModel> CreateOblaniaSyncViewModel(IMessenger messenger)
    {
        return await ExecuteAsync(new OblaniaSyncViewModel(applicationService, messenger, persistenceService));
    }

    public async Task<SetDefaultModeViewModel> CreateSetDefaultModeViewModel()
    {
        return await ExecuteAsync(new SetDefaultModeViewModel());
    }

    /// <summary>
    /// As with the detail view model, persistence comes from the caller; this one also receives the
    /// page factory.
    /// </summary>
    public async Task<InstallationListViewModel> CreateInstallationListViewModel(IPersistenceService persistence)
    {
        return await ExecuteAsync(new InstallationListViewModel(pageFactory, messenger, persistence, applicationService, this));
    }

}
