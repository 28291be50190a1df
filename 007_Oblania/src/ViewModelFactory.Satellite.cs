using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.SatelliteControl.Telnet;

/// <summary>
/// The satellite screen's makers, moved here from ViewModelFactory.Controller so they build with the screens they
/// make.
/// </summary>
public partial class ViewModelFactory : IDialogService2
{
    public async Task<SetupTelnetViewModel> CreateSetupTelnetAsync(AppContext appContext, Location location)
    {
        return await ExecuteAsync(new SetupTelnetViewModel(messenger, this, appContext, location, persistenceService));
    }
}
