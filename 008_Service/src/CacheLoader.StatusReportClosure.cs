internal partial class CacheLoader
{
    private sealed class StatusReportClosure
    {
        public unnshajbsc sender;

        public Device target;

        public StatusReportClosure()
        {
        }

        /// <summary>
        /// Sends lmgexrbdwa on the captured sender, passing the target converted by
        /// DeviceProtocolHelpers.ToDeviceMessage and null.
        /// </summary>
        public unnshajbud RequestStatus()
        {
            return this.sender.lmgexrbdwa((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(this.target), null);
        }
    }
}
