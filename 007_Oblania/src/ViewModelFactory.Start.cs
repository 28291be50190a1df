using Oblania.Data.Entities;

/// <summary>
/// The factory's part of opening an installation: the installation's connection to its hubs.
/// </summary>
public partial class ViewModelFactory
{
    /// <summary>
    /// A new connection for the installation the user opens: its hubs' cloud sessions go under the signed-in
    /// user's token in the program's environment (the endpoint Program.Main set); hubs are found by broadcast on
    /// the local networks.
    /// </summary>
    public AppContext CreateConnection(User user)
    {
        ControllerSession session = new ControllerSession();
        session.Settings.Account.Token = user != null ? user.AccessToken : null;
        session.Settings.Environment = com.oblania.API.Implementation.DependencyFactory.Endpoint.ToString();
        return new InstallationConnection(session, persistenceService.ApiEndpoint);
    }
}
