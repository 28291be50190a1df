using System;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// The application's account and cloud-sync service, as the screens call it, on the program's
/// sync service (DesktopSyncService, created by the Bootstrapper). A sync step that fails ends
/// its task faulted, so the sync screen offers Retry and Ignore.
/// </summary>
public class ApplicationService
{
    private readonly ISyncService syncService;
    private int queuedCommands;

    public ApplicationService(ISyncService syncService)
    {
        this.syncService = syncService;
    }

    /// <summary>
    /// Whether the cloud server answers; the answer is remembered until forceCheck asks again.
    /// The sync service's Reset is that check (StatusClient: GET status answers "available").
    /// </summary>
    public bool IsInternetAvailable(bool forceCheck)
    {
        return syncService.Reset(forceCheck);
    }

    /// <summary>
    /// Signs in on the server and stores the user locally; the app version is recorded on the user.
    /// </summary>
    public Task<PersistenceResult<User>> LogInUserAsync(string email, string password, string version)
    {
        return syncService.SignIn(email, password, version);
    }

    public Task<PersistenceResult<User>> UserLogin(string email, string password, string version)
    {
        return LogInUserAsync(email, password, version);
    }

    /// <summary>
    /// Creates the account on the server; the result's Error carries the server's reason.
    /// The sync service's RegisterDevice is that call (AuthClient.Register: POST users with name,
    /// email and password); RegistrationClient's device registration is another job.
    /// </summary>
    public Task<PersistenceResult<string>> CreateUserAsync(string name, string email, string password)
    {
        return syncService.RegisterDevice(name, email, password);
    }

    public async Task SyncLocationsAsync(IProgress<string> progress)
    {
        if (!await Queue(() => syncService.SyncLocations(progress)))
            throw new InvalidOperationException("Failed to sync your installations.");
    }

    public async Task SaveAndUploadLocationAsync(Location location, IProgress<string> progress)
    {
        if (!await Queue(() => syncService.UploadLocation(location, progress)))
            throw new InvalidOperationException("Failed to upload your installation.");
    }

    public async Task DownloadMetadataAsync(LocationMetaData metaData, IProgress<string> progress)
    {
        if (!await Queue(() => syncService.UploadMetaData(metaData, progress)))
            throw new InvalidOperationException("Failed to sync your installation.");
    }

    /// <summary>
    /// Shares the installation with another user by e-mail; a location whose sync is disabled, or an address the
    /// server refuses, comes back with the reason as the result's Error.
    /// </summary>
    public Task<PersistenceResult<LocationMetaData>> ShareLocationAsync(LocationMetaData location, string email)
    {
        return syncService.UpdateMetaData(location, email);
    }

    /// <summary>
    /// No sync of this service is running (the installation list's sync and share wait for it). The flag its caller
    /// passes is not read.
    /// </summary>
    public bool IsCommandQueueEmpty(bool flag)
    {
        return queuedCommands == 0;
    }

    private async Task<bool> Queue(Func<Task<bool>> command)
    {
        Interlocked.Increment(ref queuedCommands);
        try
        {
            return await command();
        }
        finally
        {
            Interlocked.Decrement(ref queuedCommands);
        }
    }
}
