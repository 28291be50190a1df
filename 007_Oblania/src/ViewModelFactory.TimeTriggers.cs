/*
 * Builds the time-trigger view models. Each one gets the shared messenger, this factory as its
 * dialog service and the target location. The new instance is passed straight to ExecuteAsync, and
 * that call's awaited result is returned.
 */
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
    public async Task<TimeTriggerSetupViewModel> CreateTimeTriggerSetupAsync(Location location)
    {
        return await ExecuteAsync<TimeTriggerSetupViewModel>(new TimeTriggerSetupViewModel(messenger, this, location));
    }

    public async Task<TimeTriggerSettingsViewModel> CreateTimeTriggerSettingsAsync(Location location, ControlContext context)
    {
        // The context is handed to the settings view model unchanged, alongside the location.
        return await ExecuteAsync<TimeTriggerSettingsViewModel>(new TimeTriggerSettingsViewModel(messenger, this, location, context));
    }

    public async Task<TimeTriggerImportViewModel> CreateTimeTriggerImportAsync(Location location, Action onImported)
    {
        // onImported is only passed to the import view model; this method never calls it.
        return await ExecuteAsync<TimeTriggerImportViewModel>(new TimeTriggerImportViewModel(messenger, this, location, onImported));
    }
}
