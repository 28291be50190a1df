/*
 * Adds demo-mode hub setup and CSV export to the installation detail view model. Setup first
 * provisions the location's satellite cloud and runs device discovery on its network. It then
 * saves and publishes the location's device set when the location holds Zigbee devices that pass
 * IsNotN4Device. Both methods share the view model's location, persistence service, navigation
 * service and messenger. They log failures as persistence events and show error views only after
 * the failing block has exited.
 */
namespace Oblania.MockUp.Modules.InstallationDetail
{
  using System;
  using System.Linq;
  using System.Threading.Tasks;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Threading;

  using GalaSoft.MvvmLight;
  using GalaSoft.MvvmLight.Command;
  using GalaSoft.MvvmLight.Messaging;

  using CommonServiceLocator;
  using Microsoft.Win32;

  using Oblania.Controller;
  using Oblania.Data.Entities;
  using Oblania.Data.Services;
  using Oblania.MockUp.Common;
  using Oblania.Types;
  using Oblania.Utils;
  public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
  {
    async System.Threading.Tasks.Task SetupDemoModeAsync()
    {
      // Stays true across every await below until the final assignment at the end of the method.
      this.IsSettingUpDemoMode = true;
      if (this.location.IsMultipanCapable)
      {
        System.Collections.Generic.HashSet<Oblania.Data.Entities.Device> provisionedDevices = this.location.ProvisionedDevices;
        // The IsSatelliteCloud delegate is created once and cached in a static field shared by
        // every instance.
        if (InstallationDetailModuleViewModel.satelliteCloudFilter == null)
        {
          InstallationDetailModuleViewModel.satelliteCloudFilter = new System.Func<Oblania.Data.Entities.Device, bool>(InstallationDetailModuleViewModel.IsSatelliteCloud);
        }
        // Takes the first provisioned device the filter accepts. The as cast yields null when no
        // device matches or the match is not a SatelliteCloud, and then the whole hub step is
        // skipped.
        Oblania.Data.Entities.SatelliteCloud satelliteCloud = System.Linq.Enumerable.FirstOrDefault<Oblania.Data.Entities.Device>(System.Linq.Enumerable.Where<Oblania.Data.Entities.Device>(provisionedDevices, InstallationDetailModuleViewModel.satelliteCloudFilter)) as Oblania.Data.Entities.SatelliteCloud;
        if (satelliteCloud != null)
        {
          bool recovered = false;
          try
          {
            // Provisioning runs before discovery on the cloud's network, so if provisioning
            // throws, discovery never runs.
            await this.hubConnection.NetworkService.ProvisionSatelliteCloudAsync(satelliteCloud, satelliteCloud.Network, true);
            await this.hubConnection.ProvisioningService.DiscoverDevicesAsync(satelliteCloud.Network, false, 2, false);
          }
          // A provisioning failure with exactly one error is logged as that error; zero or several
          // errors are logged as the exception below, like any other failure.
          catch (ProvisioningException exception) when (System.Linq.Enumerable.Count<ProvisioningError>(exception.Errors) == 1)
          {
            recovered = true;
            ProvisioningError error = System.Linq.Enumerable.FirstOrDefault<ProvisioningError>(exception.Errors);
            if (error != null)
            {
              this.persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.ErrorCondition, error.Message, this.location, satelliteCloud);
            }
          }
          catch (Exception exception)
          {
            recovered = true;
            this.persistenceService.CreateExceptionEvent(exception, this.location, "", satelliteCloud);
          }
          // The flag moves the dialog out of the catch blocks, so the error is already logged
          // before the user is asked anything.
          if (recovered)
          {
            // Clears any overridden cursor before the dialog is shown.
            System.Windows.Input.Mouse.OverrideCursor = null;
            Oblania.MockUp.Common.OperationErrorViewModel operationErrorVM = await this.navigationService.ShowOperationErrorAsync("Failed to Setup Hub", "Something went wrong trying to setup your Hub for this Open Installation.", "Make sure the hub is powered and connected to your network and try again.", "IGNORE", "TRY AGAIN");
            ConfirmationResult choice = await operationErrorVM.AwaitOperationAsync();
            // Acknowledged sends a FlagMessage; any other choice reruns the communication check
            // with false.
            if (choice == ConfirmationResult.Acknowledged)
            {
              this.messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            }
            else
            {
              await this.CheckCommunicationAsync(false);
            }
          }
        }
      }
      try
      {
        // Runs even after a failed or ignored hub setup. It needs at least one provisioned Zigbee
        // device passing IsNotN4Device, so a location with none is neither saved nor published.
        if (this.location.IsMultipanCapable && this.location.ProvisionedZigbeeDevices.Where(IsNotN4Device).Count() > 0)
        {
          // The location is saved before its device set is built from it and published.
          await this.persistenceService.SaveLocationAsync(this.location, true);
          await this.PublishAsync(DeviceSetFactory.FromLocation(this.location), true, true);
        }
      }
      catch (Exception exception)
      {
        // A failure in either the save or the publish shows a general error view and logs the
        // exception with no device attached.
        this.messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage{ViewModel = new Oblania.MockUp.Common.GeneralErrorViewModel(this.messenger)});
        this.persistenceService.CreateExceptionEvent(exception, this.location, "", null);
      }
      // Reached whether hub setup succeeded, failed or was skipped, so the busy state clears.
      this.IsSettingUpDemoMode = false;
    }
    /// <summary>
    /// Exports Locations in CSV format.
    /// </summary>
    async void ExportCsv()
    {
      bool failed = false;
      try
      {
        Microsoft.Win32.SaveFileDialog dialog = this.CreateExportDialog(".csv");
        System.Nullable<bool> result = dialog.ShowDialog();
        string fileName = "";
        // Only a true dialog result proceeds; false or null, as when the dialog is cancelled,
        // leaves the method with nothing to do.
        if (result.GetValueOrDefault() == true && result.HasValue)
        {
          fileName = dialog.FileName;
          // The chosen path is passed to ValidateLocation together with the current location.
          this.ValidateLocation(this.location, fileName);
        }
      }
      catch (Exception exception)
      {
        failed = true;
        this.persistenceService.CreateExceptionEvent(exception, this.location, "", null);
      }
      // Reporting happens after the catch, once the exception is logged. The general error view
      // returned by navigation is also sent through the messenger.
      if (failed)
      {
        Oblania.MockUp.Common.GeneralErrorViewModel generalErrorVM = await this.navigationService.ShowGeneralErrorAsync("Something unexpected happened.", "Please contact Oblania support at support@vendor.example.", "");
        this.messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage{ViewModel = generalErrorVM});
      }
    }
  }
}
