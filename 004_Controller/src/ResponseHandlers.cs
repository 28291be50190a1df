/// <summary>
/// Response handlers that store the decoded body of a reply and then mark the request successful
/// with UpdateStatus(SuccessStatus). Callers read the stored value through a property with a
/// private setter. In each handler the value is assigned before the status is updated.
/// </summary>
public class DeviceInfoResponseHandler : ResponseHandler
{
    private DeviceInfoResponse responseBody;

    public DeviceInfoResponse ResponseBody
    {
        get
        {
            return this.responseBody;
        }

        private set
        {
            this.responseBody = value;
        }
    }

    /// <summary>
    /// Any device-info reply counts as success; the header is not checked.
    /// </summary>
    protected override void HandleResponse(ResponseHeader header, DeviceInfoResponse response)
    {
        ResponseBody = response;
        UpdateStatus(SuccessStatus);
    }
}

public class DeviceInfoHandler : ResponseHandler
{
    private DeviceInfo deviceInfo;

    public DeviceInfo DeviceInfo
    {
        get
        {
            return this.deviceInfo;
        }

        private set
        {
            this.deviceInfo = value;
        }
    }

    public DeviceInfoHandler()
    {
        // Starts with a new DeviceInfo, so the property holds a default object before any reply
        // arrives.
        DeviceInfo = new DeviceInfo();
    }

    internal override void HandleResponse(ResponseHeader header, DeviceInfo response)
    {
        DeviceInfo = response;
        UpdateStatus(SuccessStatus);
    }
}

public class DeviceFamilyHandler : ResponseHandler
{
    private ProtocolEnums.DeviceFamilyType deviceFamily;

    public ProtocolEnums.DeviceFamilyType DeviceFamily
    {
        get
        {
            return this.deviceFamily;
        }

        private set
        {
            this.deviceFamily = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, FamilyResponse response)
    {
        DeviceFamily = response.DeviceFamily;
        UpdateStatus(SuccessStatus);
    }

    /// <summary>
    /// The wrapped form carries the same family value one level down, so both reply shapes set
    /// DeviceFamily the same way.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, WrappedFamilyResponse response)
    {
        DeviceFamily = response.Family.DeviceFamily;
        UpdateStatus(SuccessStatus);
    }
}

public class ConfigurationHandler : ResponseHandler
{
    private ConfigurationResponse configuration;

    public ConfigurationResponse Configuration
    {
        get
        {
            return this.configuration;
        }

        private set
        {
            this.configuration = value;
        }
    }

    internal override void HandleResponse(ResponseHeader header, ConfigurationResponse response)
    {
        Configuration = response;
        UpdateStatus(SuccessStatus);
    }
}
