using Oblania.Data.Entities;

/// <summary>
/// The factory's part of opening an installation: the installation's connection to its hubs.
/// </summary>
public partial class ViewModelFactory
{
    /// <summary>
    /// A new connection for the installation the user opens: its hubs' cloud sessions go under the signed-in
    /// user's token in the program's environment (the endpoint Program.Main set); hubs are found by broadcast on
    /// the local networks, or on the host the LocalHubHost setting names.
    /// </summary>
    public AppContext CreateConnection(User user)
    {
        ControllerSession session = new ControllerSession();
        string hubHost = Oblania.MockUp.Properties.Settings.Default.LocalHubHost.Split(':')[0];
        session.DiscoveryAddress = hubHost.Length == 0 ? null : hubHost;
        session.Settings.Account.Token = user != null ? user.AccessToken : null;
        session.Settings.Environment = com.oblania.API.Implementation.DependencyFactory.Endpoint.ToString();
        return new InstallationConnection(session, persistenceService.ApiEndpoint);
    }
}
