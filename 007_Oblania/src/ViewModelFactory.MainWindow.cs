/*
 * Builds the main window's view models, and awaits ExecuteAsync on each one before returning it.
 * The hub re-check result becomes either a success or an error view model. Each is given a
 * callback that sends a FlagMessage through the shared messenger.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;

public partial class ViewModelFactory : IDialogService2
{
    public async Task<OperationErrorViewModelMainWindow> CreateMainWindowOperationErrorAsync(string title, string message, string detail, string hint, string reason)
    {
        return await ExecuteAsync(new OperationErrorViewModelMainWindow(title, message, detail, hint, reason, messenger));
    }

    /// <summary>
    /// Both outcomes share one function label. Only the unhealthy path reads location and
    /// devicesToCheck.
    /// </summary>
    public async Task<ViewModelBase> CreateHubRecheckResultAsync(bool isHealthy, Location location, IEnumerable<SatelliteCloud> devicesToCheck)
    {
        string applicationFunction = "Hub Connection Re-Check";

        if (isHealthy)
        {
            return await CreateGeneralSuccessAsync(applicationFunction, "Re-Check Succeeded", "Successfully communicated with all of your hubs.", NotifyViewChanged);
        }
        return await CreateGeneralErrorAsync(applicationFunction, "Re-Check Failed", DeviceEntityHelper.StringifyMissingN4s(location, devicesToCheck, 3), NotifyViewReset);
    }

    public async Task<InstallationSyncViewModel> CreateInstallationSyncAsync()
    {
        // The factory passes itself in as the dialog service, along with its messenger,
        // application service and persistence service.
        return await ExecuteAsync(new InstallationSyncViewModel(messenger, this, applicationService, persistenceService));
    }

    /// <summary>
    /// This is the success callback for the hub re-check.
    /// </summary>
    private void NotifyViewChanged()
    {
        messenger.Send(new MessageDefinitions.FlagMessage());
    }

    /// <summary>
    /// This is the failure callback for the hub re-check.
    /// </summary>
    private void NotifyViewReset()
    {
        messenger.Send(new MessageDefinitions.FlagMessage());
    }
}
