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

        /// <summary>The device whose firmware the worker (and Retry) sends: the dongle's image CheckFirmwareAsync chose;
        /// null while none is (Retry then fails).</summary>
        public FirmwareTarget SelectedDevice { get; set; }

        /// <summary>CheckFirmwareAsync's gateway: the prompt's.</summary>
        private ILampGateway controller { get { return m_controller; } }

        /// <summary>CheckFirmwareAsync's firmware worker: the prompt's.</summary>
        private BackgroundWorker updateWorker { get { return _doFirmwareUpgrade; } }

        private FirmwareEntry chosenImage;

        /// <summary>
        /// The catalog's image CheckFirmwareAsync chose for the dongle; the device the worker updates (SelectedDevice) is
        /// its release, with the prompt's own limit (maxPollCount one-second passes) as the transfer's.
        /// </summary>
        private FirmwareEntry firmwareRelease
        {
            get { return chosenImage; }
            set
            {
                chosenImage = value;
                this.SelectedDevice = value == null ? null : new FirmwareTarget(maxPollCount, value.Release);
            }
        }

        /// <summary>
        /// Waits while the prompt monitors until the gateway's link to the dongle is open, then checks the dongle's
        /// firmware (CheckFirmwareAsync: it updates the dongle, or ends PollDongleAsync when there is nothing to send).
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
                await this.CheckFirmwareAsync();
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
