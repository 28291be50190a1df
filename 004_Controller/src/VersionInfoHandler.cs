using System.Text;
using Oblania.Controller.Response;

public class VersionInfoHandler : GenericHandlerWithResponse
{
    public VersionInfoHandler()
    {
        this.VersionInfo = new QueryFirmwareSCML1StageVersionResponsePayload();
    }

    public QueryFirmwareSCML1StageVersionResponsePayload VersionInfo { get; private set; }
    
    public void AssignSource(ConfigData2 stageVersion)
    {
        this.VersionInfo.singleStageVersion = stageVersion;
    }

    public string FormattedVersion
    {
        get
        {
            // This reads VersionInfo directly; it throws if singleStageVersion or gitTag is null.
            // The tag's trailing zero bytes are trimmed, so an empty tag gives a version ending in
            // "+".
            string versionString =
                $"{this.VersionInfo.singleStageVersion.major}.{this.VersionInfo.singleStageVersion.minor}.{this.VersionInfo.singleStageVersion.patch}" +
                $"+{System.Text.Encoding.ASCII.GetString(this.VersionInfo.singleStageVersion.gitTag).Trim('\0')}";
            return versionString;
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryFirmwareSCML1StageVersionResponse response
        )

    {
        // Both reply kinds replace the whole payload, so anything set earlier through AssignSource
        // is lost.
        this.VersionInfo = response.payload;
        this.PushStageVersionPayload(this.VersionInfo);
    }

    internal override void HandleResponse(
        MessageHeader header,
        SingleFirmwareSCML1Version response
        )
    {
        this.VersionInfo = response.payload;
        this.PushStageVersionPayload(this.VersionInfo);
    }

    /// <summary>
    /// Marks the response as received, or as a format error when the version is empty.
    /// </summary>
    /// <param name="firmwareVersionPayload"></param>
    private void PushStageVersionPayload(QueryFirmwareSCML1StageVersionResponsePayload firmwareVersionPayload)
    {
        //Validate the response
        string versionString = VersionFormatter.Format(firmwareVersionPayload.singleStageVersion);
        // Only a version whose major, minor and patch are all zero counts as empty and is
        // reported as PayloadFormatError.
        if (versionString == "0.0.0")
        {
            this.MarkResponseReceived(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.PayloadFormatError, 0));
        }
        else
        {
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}
