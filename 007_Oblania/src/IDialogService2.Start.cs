using Oblania.Data.Entities;

/// <summary>The factory's part of opening an installation (the installation list's).</summary>
public partial interface IDialogService2
{
    /// <summary>A new connection to the hubs of an installation the user opens or creates.</summary>
    AppContext CreateConnection(User user);
}
