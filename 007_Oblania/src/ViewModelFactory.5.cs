using System.Threading.Tasks;

using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.InstallationRoot;

public partial class ViewModelFactory : IDialogService2
{
    /// <summary>
    /// Each factory method builds its view model synchronously and then passes it through
    /// ExecuteAsync, so every screen is handed back through the one shared asynchronous path rather
    /// than returned directly.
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
        return await ExecuteAsync(new InstallationRootModuleViewModel(this, messenger, persistenceService));
    }

    public async Task<DeviceEntryViewModel> CreateDeviceEntryAsync(Device device)
    {
        return await ExecuteAsync(new DeviceEntryViewModel(device));
    }
}
