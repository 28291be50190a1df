using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oblania.Controller.Response;
using Oblania.Generated;

public class DataHandler3 : GenericHandlerWithResponse
{
    public DataResponse Result = new DataResponse();

    public DataHandler3()
    {
    }

    internal override void HandleResponse(MessageHeader header, DataResponse response)
    {
        Result = response;
        MarkResponseReceived(SuccessStatus);
    }
}

public class ConfigHandler3 : GenericHandlerWithResponse
{
    public ConfigResponse Config;

    public ConfigHandler3()
    {
    }

    internal override void HandleResponse(MessageHeader data, ConfigResponse response)
    {
        Config = response;
        MarkResponseReceived(SuccessStatus);
    }
}

public class StatusHandler3 : GenericHandlerWithResponse
{
    private OblaniaStatusResponsePayload _response;

    public OblaniaStatusResponsePayload StatusPayload
    {
        get { return _response; }
        private set { _response = value; }
    }

    /// <summary>
    /// Completes the handler at once with the given status, so no reply has to be awaited.
    /// </summary>
    public StatusHandler3(OblaniaStatus cng)
    {
        SignalComplete(cng);
    }

    public StatusHandler3()
    {

    }

    internal override void HandleResponse(MessageHeader data, OblaniaStatusResponsePayload response)
    {
        this.StatusPayload = response;
        // The status inside the reply becomes the handler's result, so a device error is passed on
        // instead of being reported as success.
        MarkResponseReceived(response.status);
    }
}

public class RecordHandler2 : GenericHandlerWithResponse
{
    private RecordResponse _response;

    public RecordResponse Record
    {
        get { return _response; }
        private set { _response = value; }
    }

    public RecordHandler2()
    {
        Record = new RecordResponse();
    }

    internal override void HandleResponse(MessageHeader header, RecordResponse response)
    {
        this.Record = response;
        MarkResponseReceived(SuccessStatus);
    }
}

public class StatusResultHandler : GenericHandlerWithResponse
{
    public StatusResultHandler()
    {
    }

    internal override void HandleResponse(MessageHeader data, OblaniaStatusResponsePayload response)
    {
        // Copies the reply status into Status before completing, so it can be read after the wait
        // ends.
        Status = response.status;
        MarkResponseReceived(response.status);
    }
}

public class ReadingHandler : GenericHandlerWithResponse
{
    private EnablePayload _response;

    public EnablePayload Reading
    {
        get { return _response; }
        private set { _response = value; }
    }

    public ReadingHandler()
    {
    }

    internal override void HandleResponse(MessageHeader header, EnablePayload response)
    {
        // These handlers set ResponseReceived themselves and then call SignalComplete, rather than
        // calling MarkResponseReceived.
        ResponseReceived = true;
        this.Reading = response;
        this.SignalComplete(SuccessStatus);
    }
}
