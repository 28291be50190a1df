namespace Oblania.MockUp.Modules.ZigbeePrompt
{
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;

    using System.Threading;

    using GalaSoft.MvvmLight.Command;
    using Oblania.Data.Services;

    using Oblania.Data.Entities;
    using Oblania.Service;
    using Oblania.Types;
    using Oblania.Utils;
    using Oblania.Controller.Response;
    // The catalog that selects a release from the firmware releases (008's FirmwareCatalog).
    using FirmwareUpdater = FirmwareCatalog;

    /// <summary>
    /// Defines the view model for the Zigbee Prompt.
    /// </summary>
    public sealed partial class ZigbeePromptViewModel : ViewModelBase, IViewModel
    {
        /// <summary>
        /// Checks whether the keypad firmware can be updated and starts the update.
        /// </summary>
        /// <returns>An asynchronous task that completes when the check has finished.</returns>
        private async Task CheckFirmwareAsync()
        {
            bool isReady = false;
            VersionInfoResponse handler = null;

            // Go search for a master keypad
            for (int attempts = 0; attempts < 2; attempts++)
            {
                // There are up to two attempts. WaitForComplete and Thread.Sleep block the calling
                // thread, and the 2 s sleep also follows the last failure, so a missing keypad
                // costs about 4 s.
                handler = this.controller.FindKeypad();
                handler.WaitForComplete();

                // The handler from the successful attempt is kept. Its FrameworkIdentification
                // supplies the revision and hardware version used below.
                if (handler.Status.oblaniaStatus == DmxDefinitions.OblaniaStatusCode.SUCCESS)
                {
                    isReady = true;
                    break;
                }

                // delay before the next attempt
                Thread.Sleep(2000);
            }

            if (!isReady)
            {
                // We did not find a keypad to update
                this.IsUpdatingFirmware = false;
                return;
            }

            // clean out any of this
            this.firmwareRelease = null;

            // Go try and find the firmware image to download in the database.
            var releasesResult = await this.persistenceService.LoadFirmwareReleasesAsync().ConfigureAwait(true);
            // A non-Ok status or any exception while choosing a release leaves firmwareRelease
            // null, which stops polling below.
            if (releasesResult.Status == PersistenceStatus.Ok)
            {
                // Found firmwares
                try
                {
                    // parse the firmwares into a selector object
                    var selector = new FirmwareUpdater(releasesResult.Item, this.persistenceService, null);

                    // best effort. If there is no firmware release for this platform it will
                    // simply return a null
                    this.firmwareRelease = selector.GetBestFirmwareRelease(DmxDefinitions.HardwareType.KEYPAD, handler.FrameworkIdentification.softwareRevisionMajor, (byte)handler.FrameworkIdentification.softwareRevisionMinor);
                }
                catch
                {
                    this.firmwareRelease = null;
                }
            }

            // UpdateFirmware runs only when a release was found. Its false result also stops
            // polling.
            if (this.firmwareRelease == null || !this.firmwareRelease.UpdateFirmware(handler.FrameworkIdentification.hardwareVersion, false))
            {
                // Can't upload this
                this.keepPolling = false;
            }
            else
            {
                // Progress is reset before the update flag is raised, so bound views start from
                // zero.
                this.FirmwareUpdateProgress = 0;
                this.IsUpdatingFirmware = true;

                // If the worker is already running, it is not started again.
                if (!this.updateWorker.IsBusy)
                {
                    this.updateWorker.RunWorkerAsync();
                }
            }
        }
    }
}
