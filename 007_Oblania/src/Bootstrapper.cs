/*
 * Sets up the SimpleIoc container once per process and makes it the common service locator, then
 * builds the first view model on demand. The static constructor turns the command-line arguments
 * into endpoints and builds one persistence service from the data endpoint. It keeps that service
 * in a BootstrapContext, whose methods are registered as factories, so the container returns that
 * same instance and builds the application service from it. LoadDataAsync resolves the registered
 * IDialogService2 and awaits its default model. CleanupViewModels releases module view models only
 * when the container has already created them.
 */
using System;
using System.Threading.Tasks;
using FluentNHibernate;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Modules.LogIn;
using CommonServiceLocator;

/// <summary>
/// Registers the application's services and loads the first view model.
/// </summary>
public partial class Bootstrapper
{
    /// <summary>
    /// Holds the provider given to ServiceLocator; the static constructor assigns it before the
    /// call that publishes it.
    /// </summary>
    private static ServiceLocatorProvider _currentServiceLocator;

    /// <summary>
    /// Runs before the first use of Bootstrapper, such as the new Bootstrapper() in App.OnStartup,
    /// so every registration exists before LoadDataAsync resolves anything.
    /// </summary>
    static Bootstrapper()
    {
        BootstrapContext context = new BootstrapContext();
        string[] args = Environment.GetCommandLineArgs();

        if (_currentServiceLocator == null)
        {
            _currentServiceLocator = GetCurrentServiceLocator;
        }

        // Points ServiceLocator.Current at SimpleIoc.Default, so code resolving through the common
        // service locator sees the registrations made below.
        ServiceLocator.SetLocatorProvider(_currentServiceLocator);

        // Item1 is the sync endpoint, for the sync service, and Item2 the data endpoint, to build
        // persistence.
        context.Endpoints = ArgumentParser.ParseEndpoints(args);
        // Built before any registration, so the IPersistenceService factory and
        // CreateApplicationService both read this one instance.
        context.PersistenceService = new PersistenceService(context.Endpoints.Item2);

        // Registering a factory instead of a type makes the container hand back the context's
        // existing persistence service rather than construct a new one.
        SimpleIoc.Default.Register<IPersistenceService>(context.GetPersistenceService);
        SimpleIoc.Default.Register<IMessenger, Messenger>();
        SimpleIoc.Default.Register<ApplicationService>(context.CreateApplicationService);
        SimpleIoc.Default.Register<IDataService, InstallationTreeItemFactory>();
        SimpleIoc.Default.Register<ConnectionOpenerBase, InstallationDetailProvider>();
        SimpleIoc.Default.Register<IDialogService, NetworkDeviceSynchronizer>();
        SimpleIoc.Default.Register<IDialogService2, ViewModelFactory>();
        SimpleIoc.Default.Register<BuildingTypeProviderBase, BuildingTypeCatalog>();
        // SimpleIoc calls this factory on first resolution, so SessionSourceProvider.Instance is
        // touched only when something first asks for ISessionSource.
        SimpleIoc.Default.Register<ISessionSource>(GetSessionSource);
    }

    public Bootstrapper()
    {
    }

    /// <summary>
    /// Depends on the static constructor having registered IDialogService2; the returned model
    /// comes entirely from that implementation.
    /// </summary>
    public async Task<InstallationSyncViewModel> LoadDataAsync()
    {
        IDialogService2 loader = SimpleIoc.Default.GetInstance<IDialogService2>();
        return await loader.CreateDefaultModelAsync();
    }

    /// <summary>
    /// ContainsCreated checks for an existing instance, so GetInstance never creates a view model
    /// just to clean it up; WindowView calls this while closing.
    /// </summary>
    public static void CleanupViewModels()
    {
        if (SimpleIoc.Default.ContainsCreated<LogInModuleViewModel>())
        {
            SimpleIoc.Default.GetInstance<LogInModuleViewModel>().Cleanup();
        }

        if (SimpleIoc.Default.ContainsCreated<InstallationDetailModuleViewModel>())
        {
            SimpleIoc.Default.GetInstance<InstallationDetailModuleViewModel>().Cleanup();
        }

        if (SimpleIoc.Default.ContainsCreated<InstallationRootModuleViewModel>())
        {
            SimpleIoc.Default.GetInstance<InstallationRootModuleViewModel>().Cleanup();
        }
    }

    private static ISessionSource GetSessionSource()
    {
        return SessionSourceProvider.Instance.SessionSource;
    }

    private static IServiceLocator GetCurrentServiceLocator()
    {
        return SimpleIoc.Default;
    }

    private sealed partial class BootstrapContext
    {
        /// <summary>
        /// Set once in the static constructor before either method below can be called by the
        /// container.
        /// </summary>
        public Tuple<Oblania.Sync.Endpoint, Oblania.Data.Endpoint> Endpoints;
        public IPersistenceService PersistenceService;

        public IPersistenceService GetPersistenceService()
        {
            return PersistenceService;
        }

        /// <summary>
        /// The account and sync service on the program's sync service for the sync endpoint.
        /// </summary>
        public ApplicationService CreateApplicationService()
        {
            // Wraps the shared persistence service and the sync endpoint; the container calls this
            // on the first request for ApplicationService.
            return new ApplicationService(new DesktopSyncService(PersistenceService, Endpoints.Item1));
        }
    }
}

/// <summary>
/// The factory method that builds the main window's view model.
/// </summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Awaited by Bootstrapper.LoadDataAsync; App uses the result as the main window's data
    /// context.
    /// </summary>
    Task<InstallationSyncViewModel> CreateDefaultModelAsync();
}
