using System;
using System.Threading.Tasks;

using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.KeypadControl;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Oblania.MockUp.Modules.TimeTriggers;

public partial class ViewModelFactory : IDialogService2
{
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

    public async Task<TimeTriggerSetupViewModel> CreateTimeTriggerSetupAsync(Location location)
    {
        // Passing this lets the time-trigger pages open further screens through the same factory
        // and preparation step.
        return await ExecuteAsync<TimeTriggerSetupViewModel>(new TimeTriggerSetupViewModel(messenger, this, location));
    }

    public async Task<TimeTriggerSettingsViewModel> CreateTimeTriggerSettingsAsync(Location location, ControlContext context)
    {
        return await ExecuteAsync<TimeTriggerSettingsViewModel>(new TimeTriggerSettingsViewModel(messenger, this, location, context));
    }

    /// <summary>
    /// onImported is handed to the import page unchanged; when it is invoked depends on
    /// TimeTriggerImportViewModel.
    /// </summary>
    public async Task<TimeTriggerImportViewModel> CreateTimeTriggerImportAsync(Location location, Action onImported)
    {
        return await ExecuteAsync<TimeTriggerImportViewModel>(new TimeTriggerImportViewModel(messenger, this, location, onImported));
    }
}
