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

        /// <summary>The device whose firmware Retry sends; null until one is chosen (Retry then fails).</summary>
        public FirmwareTarget SelectedDevice { get; set; }

        /// <summary>
        /// Waits while the prompt monitors until the gateway's link to the dongle is open, then ends PollDongleAsync
        /// (the keypad firmware check that would follow, CheckFirmwareAsync in the .2 file, is out of the build, so
        /// no image is pending).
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
                this.keepPolling = false;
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
