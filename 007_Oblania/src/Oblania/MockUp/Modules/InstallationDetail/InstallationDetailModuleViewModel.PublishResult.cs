/*
 * Handles a finished publish for the installation detail view model. It closes the publish, sends
 * a flag message, reports success or failure and awaits a step with the replace-device state. It
 * then branches on which flow was active: demo setup, device replacement or a remote access
 * change. Otherwise it shows a general success or error view through the messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.UI.Controls;
using Oblania.Utils;
using NodaTime;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Oblania.Controller;
using Oblania.Controller.Response;
using Oblania.UI;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : GalaSoft.MvvmLight.ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        private async void HandlePublish(DeviceBinding result)
        {
            EndPublish();
            // Only PublishStatus.Success counts as success; every other status takes the failure
            // paths below.
            bool succeeded = result.Status == PublishStatus.Success;
            messenger.Send(new MessageDefinitions.FlagMessage());
            NotifyResult(succeeded);
            await HandleStepAsync(replaceDeviceState);

            // The flags are tested in this order, so demo setup takes priority over replacement
            // and remote access changes if more than one is set.
            if (IsSettingUpDemoMode)
            {
                // The demo flag is cleared whatever the result, so a later publish does not take
                // this branch again.
                IsSettingUpDemoMode = false;
                if (succeeded)
                {
                    // Success is only flagged with two or more provisioned devices; with fewer,
                    // neither demo flag is set.
                    if (location.ProvisionedDevices.Count() > 1)
                        HadSuccessSettingUpDemo = true;
                }
                else
                {
                    HadErrorSettingUpDemo = true;
                }
            }
            else if (IsReplacingDevice)
            {
                if (succeeded)
                    MarkReplaceSuccessful();
                else
                    MarkRepublishFailed();
            }
            else if (isRemoteAccessChanging)
            {
                await ProcessReplaceResultAsync(succeeded, result);
            }
            else
            {
                // Only the success view receives BroadcastRefresh as its completion callback; the
                // error view is created without one.
                Action onDone = BroadcastRefresh;
                if (succeeded)
                {
                    var viewModel = await navigationService.CreateGeneralSuccessAsync("Success!", "Your publish was successful.", "The devices are now configured with the new settings.", onDone);
                    messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = viewModel });
                }
                else
                {
                    var viewModel = await navigationService.CreateGeneralErrorAsync("Failure!", "Your publish was not successful for all of your devices.",
                        "Any devices that were ignored could be left in a non-functional state. It is recommended that you fix any communication problems if necessary and then click the Publish button to be sure your devices are configured correctly.");
                    messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = viewModel });
                }
            }
        }
    }
}
