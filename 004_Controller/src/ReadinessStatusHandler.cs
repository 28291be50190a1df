/*
 * Builds its final status on timeout rather than from a reply, mapping the handler's state to one
 * of three status codes and completing with that status.
 */
using Oblania.Generated;

/// <summary>
/// Response handler for retrieving the status of the device
/// </summary>
public class ReadinessStatusHandler : ResponseHandler
{
    public ReadinessStatusHandler()
    {
    }

    protected override void OnTimeout()
    {
        // An expired request or a not-ready handler is checked before IsSucceeded, so a succeeded
        // but expired request still reports a runtime error.
        if (State == RequestState.Expired || !IsReady2)
        {
            OblaniaStatus cnx = new OblaniaStatus();
            cnx.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.OblaniaDeviceRuntimeError;

            this.Complete2(cnx);

            return;
        }

        if (!IsSucceeded)
        {
            OblaniaStatus cnx = new OblaniaStatus();
            cnx.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.DeviceNotSentStatusYet;

            this.Complete2(cnx);

            return;
        }

        OblaniaStatus cn = new OblaniaStatus();
        cn.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.OblaniaDeviceNoError;
        this.Complete2(cn);
    }
}
