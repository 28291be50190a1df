using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Oblania.MockUp.Modules.SatelliteControl.Telnet;

/// <summary>
/// The satellite screen's makers.
/// </summary>
public partial class ViewModelFactory : IDialogService2
{
    public async Task<SetupTelnetViewModel> CreateSetupTelnetAsync(AppContext appContext, Location location)
    {
        return await ExecuteAsync(new SetupTelnetViewModel(messenger, this, appContext, location, persistenceService));
    }

    public async Task<PortConfigurationViewModel> CreatePortConfigurationAsync(IDialogService2 loader, PortViewModel port, Satellite satellite)
    {
        return await ExecuteAsync<PortConfigurationViewModel>(new PortConfigurationViewModel(messenger, loader, port, satellite));
    }

    public async Task<SetupAnalogIoViewModel> CreateSetupAnalogIoAsync(ControlContext context, IDialogService2 loader,
        ControlSatellitesViewModel satellitesViewModel, Location location, ColorDirectorViewModel colorDirector)
    {
        // Unlike the DMX input setup, this screen also receives persistenceService and a color
        // director, so the two satellite setup pages are not interchangeable.
        return await ExecuteAsync<SetupAnalogIoViewModel>(new SetupAnalogIoViewModel(messenger, context, loader, satellitesViewModel, location, colorDirector, persistenceService));
    }

    public async Task<SetupDmxInputViewModel> CreateSetupDmxInputAsync(ControlContext context, IDialogService2 loader,
        ControlSatellitesViewModel satellitesViewModel, Location location)
    {
        return await ExecuteAsync<SetupDmxInputViewModel>(new SetupDmxInputViewModel(messenger, context, loader, satellitesViewModel, location));
    }

    public async Task<DmxProfileViewModel> CreateDmxProfileAsync(DmxFixtureTypes fixtureType, string profileName,
        string profileManufacturer, string profileModel)
    {
        // DmxProfileViewModel is the only screen built without the messenger; it cannot send or
        // receive messages through it.
        return await ExecuteAsync<DmxProfileViewModel>(new DmxProfileViewModel(fixtureType, profileName, profileManufacturer, profileModel));
    }

    /// <summary>
    /// Channel and name identify the analog input on the given satellite. They are passed through
    /// unchanged, with no range check on the channel.
    /// </summary>
    public async Task<AnalogIoTriggerSelectorViewModel> CreateAnalogIoTriggerSelectorAsync(IMessenger messenger, Satellite satellite, int channel, string name, ControlContext selection, IDialogService2 parent, KeypadButtonContext options)
    {
        var analogIoTriggerSelectorViewModel = new AnalogIoTriggerSelectorViewModel(messenger, satellite, channel, name, selection, parent, options);
        await analogIoTriggerSelectorViewModel.Load();

        return analogIoTriggerSelectorViewModel;
    }

    public async Task<AIOFixtureViewModel> CreateAioFixtureViewModelAsync(
      ControlContext context,
      Satellite satellite,
      KeypadButtonContext channelContext,
      PortConfigurationViewModel portConfigurationModel)
    {
        return (await ExecuteAsync(new AIOFixtureViewModel(messenger, context, this, satellite, channelContext, portConfigurationModel)));
    }

    public async Task<PortSummaryViewModel> CreatePortSummaryViewModelAsync()
    {
        return (await ExecuteAsync(new PortSummaryViewModel()));
    }
}
