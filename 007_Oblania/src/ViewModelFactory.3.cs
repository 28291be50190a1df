using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;

public partial class ViewModelFactory : IDialogService2
{
    /// <summary>
    /// Every factory method hands its new view model to ExecuteAsync and returns what that call
    /// yields.
    /// </summary>
    public async Task<GeneralErrorViewModel> CreateGeneralErrorAsync()
    {
        return await ExecuteAsync(new GeneralErrorViewModel(messenger));
    }

    public async Task<GeneralErrorViewModel> CreateGeneralErrorAsync(string title, string message, string detail)
    {
        return await ExecuteAsync(new GeneralErrorViewModel(messenger, title, message, detail));
    }

    public async Task<GeneralErrorViewModel> CreateGeneralErrorAsync(string title, string message, string detail, Action callback)
    {
        return await ExecuteAsync(new GeneralErrorViewModel(messenger, title, message, detail, callback));
    }

    public async Task<GeneralSuccessViewModel> CreateGeneralSuccessAsync(string title, string message, string detail, Action callback)
    {
        return await ExecuteAsync(new GeneralSuccessViewModel(messenger, title, message, detail, callback));
    }

    /// <summary>
    /// The messenger goes last here, unlike the general error and success constructors, which take
    /// it first.
    /// </summary>
    public async Task<OperationErrorViewModel> CreateOperationErrorAsync(string title, string message, string detail, string hint, string reason)
    {
        return await ExecuteAsync(new OperationErrorViewModel(title, message, detail, hint, reason, messenger));
    }

    public async Task<OperationErrorViewModelMainWindow> CreateMainWindowOperationErrorAsync(string title, string message, string detail, string hint, string reason)
    {
        return await ExecuteAsync(new OperationErrorViewModelMainWindow(title, message, detail, hint, reason, messenger));
    }

    /// <summary>
    /// The choices are passed after the two option labels, which is a different order from this
    /// method's own parameters.
    /// </summary>
    public async Task<ResolveAmbiguityViewModel> CreateResolveAmbiguityAsync(string title, string message, string detail, string hint, IEnumerable<string> choices, string firstOption, string secondOption)
    {
        return await ExecuteAsync(new ResolveAmbiguityViewModel(title, message, detail, hint, firstOption, secondOption, choices, messenger));
    }

    public async Task<WaitMessageViewModel> CreateWaitMessageAsync(string title, string message)
    {
        return await ExecuteAsync(new WaitMessageViewModel(title, message));
    }

    /// <summary>
    /// Shows a success dialog only when isHealthy is true; otherwise an error dialog whose detail
    /// lists the devices from devicesToCheck that did not answer. The returned type is
    /// ViewModelBase because either dialog can come back.
    /// </summary>
    public async Task<ViewModelBase> CreateHubRecheckResultAsync(bool isHealthy, Location location, IEnumerable<SatelliteCloud> devicesToCheck)
    {
        string applicationFunction = "Hub Connection Re-Check";

        if (isHealthy)
        {
            return await CreateGeneralSuccessAsync(applicationFunction, "Re-Check Succeeded", "Successfully communicated with all of your hubs.", NotifyViewChanged);
        }
        // The failure path passes NotifyViewReset as the callback, while the success path passes
        // NotifyViewChanged, so the view reacts differently to each outcome. The 3 is passed
        // through to the device-listing helper unchanged.
        return await CreateGeneralErrorAsync(applicationFunction, "Re-Check Failed", DeviceEntityHelper.StringifyMissingN4s(location, devicesToCheck, 3), NotifyViewReset);
    }

    public async Task<InstallationSyncViewModel> CreateInstallationSyncAsync()
    {
        return await ExecuteAsync(new InstallationSyncViewModel(messenger, this, syncService, persistenceService));
    }
}
