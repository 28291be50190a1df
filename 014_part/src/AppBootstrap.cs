/*
 * Sets up the app's dependency injection. Initialize makes sure the per-user data folder exists,
 * registers six factory methods with an XLabs SimpleContainer, and publishes that container's
 * resolver through DependencyFactory.Resolver for the API library to use. Each factory ignores the
 * resolver it is passed and builds a concrete type directly. Initialize must run before anything
 * resolves these services.
 */
using XLabs.Ioc;
using com.oblania.API.Interfaces;
using System;
using System.IO;

public class AppBootstrap
{
    /// <summary>
    /// The factory delegates are cached here on the first Initialize call, so a second call
    /// registers the same delegate instances with a fresh container.
    /// </summary>
    private static Func<IResolver, WebSocketClientBase> webSocketClientFactory;
    private static Func<IResolver, ISettings> settingsFactory;
    private static Func<IResolver, ILogger> loggerFactory;
    private static Func<IResolver, DiscoveryBase> discoveryFactory;
    private static Func<IResolver, IApiRequest> apiRequestFactory;
    private static Func<IResolver, IRestApiClient> restApiClientFactory;

    private static string DataPath
    {
        get
        {
            // Resolves to the user profile folder plus the fixed suffix "/.kot/data/". Settings
            // builds the same path independently.
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/.kot/data" + "/";
        }
    }

    public static void Initialize()
    {
        // Settings.Save writes straight into this folder with File.WriteAllText, which does not
        // create missing directories, so creating the folder here is what lets saves succeed.
        if (!Directory.Exists(DataPath))
        {
            Directory.CreateDirectory(DataPath);
        }

        var container = new XLabs.Ioc.SimpleContainer();

        container
            .Register<IRestApiClient>(restApiClientFactory ?? (restApiClientFactory = new Func<IResolver, IRestApiClient>(CreateRestApiClient)))
            .Register<IApiRequest>(apiRequestFactory ?? (apiRequestFactory = new Func<IResolver, IApiRequest>(CreateApiRequest)))
            .Register<DiscoveryBase>(discoveryFactory ?? (discoveryFactory = new Func<IResolver, DiscoveryBase>(CreateDiscovery)))
            .Register<ILogger>(loggerFactory ?? (loggerFactory = new Func<IResolver, ILogger>(CreateLogger)))
            .Register<ISettings>(settingsFactory ?? (settingsFactory = new Func<IResolver, ISettings>(CreateSettings)))
            .Register<WebSocketClientBase>(webSocketClientFactory ?? (webSocketClientFactory = new Func<IResolver, WebSocketClientBase>(CreateWebSocketClient)));

        // Calling Initialize again replaces the published resolver with one from a new container.
        com.oblania.API.Implementation.DependencyFactory.Resolver = container.GetResolver();
    }

    private static WebSocketClientBase CreateWebSocketClient(IResolver resolver)
    {
        return new WebSocketClient();
    }

    private static ISettings CreateSettings(IResolver resolver)
    {
        return new com.oblania.API.Implementation.Settings();
    }

    private static ILogger CreateLogger(IResolver resolver)
    {
        return new com.oblania.API.Implementation.Logger();
    }

    private static DiscoveryBase CreateDiscovery(IResolver resolver)
    {
        return new LanDiscovery();
    }

    private static IApiRequest CreateApiRequest(IResolver resolver)
    {
        return new com.oblania.API.Implementation.ApiRequest();
    }

    private static IRestApiClient CreateRestApiClient(IResolver resolver)
    {
        return new com.oblania.API.Implementation.RestApiClient();
    }
}
