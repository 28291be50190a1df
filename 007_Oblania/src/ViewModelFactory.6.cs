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
    /// <summary>
    /// Builds a keypad node for the linked-keypad tree; like every factory method here, the view
    /// model is constructed synchronously and then handed to ExecuteAsync, so callers only receive
    /// it after the shared preparation step has completed.
    /// </summary>
    public async Task<LinkedKeypadTreeItem> CreateLinkedKeypadTreeItemAsync(Keypad keypad, Keypad parentKeypad)
    {
        return await ExecuteAsync<LinkedKeypadTreeItem>(new LinkedKeypadTreeItem(messenger, keypad, parentKeypad));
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
