/*
 * Classifies a battery dock by matching the lowercased text of two boot information entries
 * against StringTable strings. The full response and the resulting DeviceKind are stored before
 * success is reported.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics.Contracts;
using Oblania.Generated;

public class GetBatteryModuleTypeResponseHandler : ResponseHandler
{
    public TBootExtendInformations LastResponse
    {
        get;
        private set;
    }

    public ProtocolEnums.BATTERY_DOCK_TYPE DeviceKind;

    public GetBatteryModuleTypeResponseHandler() : base()
    {
        this.LastResponse = new TBootExtendInformations();
        // Stays NONE until a response is classified, and is also the result when no pattern
        // matches.
        this.DeviceKind = ProtocolEnums.BATTERY_DOCK_TYPE.BATTERY_DOCK_TYPE_NONE;
    }

    internal override void HandleResponse(ResponseHeader header,
        TBootExtendInformations response)
    {
        this.LastResponse = response;

        // Entry 0 is checked first, and a match there decides STANDARD without reading entry 4.
        // The else path needs at least five entries, or the indexing throws after LastResponse is
        // already set but before UpdateStatus.
        string spiBootMode = Encoding.Default.GetString(response.extendInformation.information[0].data).ToLower();
        if (spiBootMode.Contains(StringTable.Resolve(1687)))
        {
            this.DeviceKind = ProtocolEnums.BATTERY_DOCK_TYPE.BATTERY_DOCK_TYPE_STANDARD;
        }
        else
        {
            string batteryInformation = Encoding.Default.GetString(response.extendInformation.information[4].data).ToLower();
            if (batteryInformation.Contains(StringTable.Resolve(1770)))
            {
                this.DeviceKind = ProtocolEnums.BATTERY_DOCK_TYPE.BATTERY_DOCK_TYPE_USB;
            } else if (batteryInformation.Contains(StringTable.Resolve(1772)))
            {
                this.DeviceKind = ProtocolEnums.BATTERY_DOCK_TYPE.BATTERY_DOCK_TYPE_MINI;
            }
            else
            {
                this.DeviceKind = ProtocolEnums.BATTERY_DOCK_TYPE.BATTERY_DOCK_TYPE_NONE;
            }
        }

        this.UpdateStatus(SuccessStatus);
    }
}
