namespace Oblania.MockUp.Modules.ZigbeePrompt
{
    using System.ComponentModel;
    using System.Threading.Tasks;

    using Oblania.Data.Entities;

    /// <summary>
    /// The prompt's gateway (the ZigBee USB dongle's controller), its firmware worker, the device it updates, and
    /// its wait for the dongle.
    /// </summary>
    public sealed partial class ZigbeePromptViewModel
    {
        private readonly ILampGateway m_controller;

        private readonly BackgroundWorker _doFirmwareUpgrade;

        /// <summary>The device whose firmware Retry sends: the dongle's image, chosen once its link is open; null while none
        /// is (Retry then fails).</summary>
        public FirmwareTarget SelectedDevice { get; set; }

        /// <summary>
        /// Waits while the prompt monitors until the gateway's link to the dongle is open, then picks the dongle's image
        /// for Retry (as the .2 file's CheckFirmwareAsync, out of the build, picks a keypad's) and ends PollDongleAsync.
        /// </summary>
        private async Task WaitForDongleAsync()
        {
            this.IsConnectingToDongle = true;
            while (this.isMonitoring && !this.m_controller.IsConnected)
            {
                await Task.Delay(100);
            }
            this.IsConnectingToDongle = false;
            if (this.m_controller.IsConnected)
            {
                await this.SelectDongleFirmwareAsync();
                this.keepPolling = false;
            }
        }

        /// <summary>
        /// The dongle's image in the firmware catalog: its radio (ZigBee hardware, the USB stick's device type, revision
        /// 0, as the gateway's transfer addresses it), with the prompt's own limit (maxPollCount one-second passes) as
        /// the transfer's. As in CheckFirmwareAsync, a catalog with no such image (or none loaded) leaves none.
        /// </summary>
        private async Task SelectDongleFirmwareAsync()
        {
            var releases = await this.persistenceService.LoadFirmwareReleasesAsync().ConfigureAwait(true);
            try
            {
                var catalog = new FirmwareCatalog(releases.Item, this.persistenceService);
                this.SelectedDevice = new FirmwareTarget(maxPollCount, catalog.FindRelease(EnumCodec.HardwareType.Rcu, EnumCodec.DeviceType.Lkndtnmo, 0));
            }
            catch
            {
                this.SelectedDevice = null;
            }
        }

        /// <summary>A device to update: its installation's upgrade time limit and its hardware's firmware release.</summary>
        public sealed class FirmwareTarget
        {
            public FirmwareTarget(int firmwareUpgradeTimeoutSeconds, FirmwareRelease hardware)
            {
                this.Location = new TargetLocation { FirmwareUpgradeTimeout = firmwareUpgradeTimeoutSeconds };
                this.Hardware = hardware;
            }

            public TargetLocation Location { get; }

            public FirmwareRelease Hardware { get; }
        }

        public sealed class TargetLocation
        {
            /// <summary>Seconds the firmware transfer may take.</summary>
            public int FirmwareUpgradeTimeout { get; set; }
        }
    }
}
