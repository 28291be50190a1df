using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oblania.Generated;
using Oblania.Controller.Response;

public class FingerprintHandler : GenericHandlerWithResponse
{
    public FingerprintMessage Fingerprint { get; private set; }

    internal override void HandleResponse(MessageHeader header, FingerprintMessage response)
    {
        Fingerprint = response;

        MarkResponseReceived(SuccessStatus);
    }
}

public class DetailsHandler4 : GenericHandlerWithResponse
{
    public DetailsMessage Details { get; private set; }

    internal override void HandleResponse(MessageHeader header, DetailsMessage response)
    {
        Details = response;

        MarkResponseReceived(SuccessStatus);
    }

    public DetailsHandler4()
    {
    }
} // End Class definition

public class RecordHandler3 : GenericHandlerWithResponse
{
    // Response data
    public RecordData2 Record { get; private set; }
    public UInt32 Revision { get; private set; }
    public bool IsActive { get; private set; }



    /// <summary>
    /// Revision and IsActive are never set here, so they keep their default values.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, RecordData2 response)
    {
        Record = response;
        SignalComplete(SuccessStatus);
    }

}

public class InfoHandler4 : GenericHandlerWithResponse
{
    // Response data
    public BasicInfoMessage BasicInfo { get; private set; }
    public ExtendedInfoMessage ExtendedInfo { get; private set; }

    internal override void HandleResponse(MessageHeader header, BasicInfoMessage response)
    {
        BasicInfo = response;
        MarkResponseReceived(SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, ExtendedInfoMessage response)
    {
        ExtendedInfo = response;
        MarkResponseReceived(SuccessStatus);
    }
}
