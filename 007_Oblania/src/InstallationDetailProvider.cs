using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;

/// <summary>
/// Loads installation details and keeps them in a cache keyed by Guid.
/// </summary>
public partial class InstallationDetailProvider : ConnectionOpenerBase
{
    private readonly IDialogService repository;
    private readonly IMessenger messenger;
    private readonly IPersistenceService persistenceService;
    /// <summary>
    /// One cache entry per installation id; lookups come after it is filled, not before.
    /// </summary>
    private readonly Dictionary<Guid, ItemHolder> detailCache = new Dictionary<Guid, ItemHolder>();

    public InstallationDetailProvider(IDialogService repository, IMessenger messenger, IPersistenceService persistenceService)
    {
        this.repository = repository;
        this.messenger = messenger;
        this.persistenceService = persistenceService;
    }
}

/// <summary>
/// Opens an installation's detail (registered by the Bootstrapper as InstallationDetailProvider).
/// </summary>
public abstract class ConnectionOpenerBase
{
    /// <summary>The control screens' shared lighting state (ControlContext) for the installation its detail screen opened.</summary>
    public abstract Task<ControlContext> OpenAsync(Oblania.Data.Entities.Location location,
        Oblania.MockUp.Modules.InstallationDetail.InstallationDetailModuleViewModel viewModel, AppContext options);
}
