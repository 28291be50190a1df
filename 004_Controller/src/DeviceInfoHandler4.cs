/*
 * Accepts two reply kinds. A driver characteristics reply fills Info. A fault report fills Config
 * and builds Session from it. Either reply marks the request successful on its own.
 */
using Oblania.Controller.Response;

public class DeviceInfoHandler4 : GenericHandlerWithResponse
{
    private DeviceEndpoint2 info;
    private ECCHealthLogStats config;
    private ECCCurrentDataBlock session;

    public DeviceInfoHandler4()
    {
        this.Config = new ECCHealthLogStats();
        this.Info = new DeviceEndpoint2();
        // Session stays null until a fault report has been handled. Info and Config get empty
        // defaults instead.
        this.Session = null;
    }

    public DeviceEndpoint2 Info
    {
        get { return this.info; }
        private set { this.info = value; }
    }

    public ECCHealthLogStats Config
    {
        get { return this.config; }
        private set { this.config = value; }
    }

    public ECCCurrentDataBlock Session
    {
        get { return session; }
        private set { session = value; }
    }

    internal override void HandleResponse(MessageHeader header, ECC_GetDriverCharacteristics response)
    {
        this.Info = response.DriverCharacteristics;
        this.MarkResponseReceived(SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, ECCGetFaultReport response)
    {
        this.Config = response.HealthLogReport;
        // Session is built from the Config just assigned, so it always reflects the latest fault
        // report.
        this.Session = new ECCCurrentDataBlock(this.Config);
        this.MarkResponseReceived(SuccessStatus);
    }
}
