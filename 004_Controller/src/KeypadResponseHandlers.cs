using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Oblania.Generated;
using Oblania.Controller.Response;

public class ObjectResponseHandler2 : GenericHandlerWithResponse
{

    private TSetTimeTriggerRsp _responsePayload;
    public TSetTimeTriggerRsp Payload
    {
        get { return _responsePayload; }
        private set { _responsePayload = value; }
    }

    public ObjectResponseHandler2() : base()
    {
        // Payload stays null until a reply arrives; callers must check for null after a timeout.
        this.Payload = null;
    }

    /// <summary>
    /// This method handles the response that was sent. Note, all response handlers
    /// must either call this passing the resulting response payload or set ResponseReceived
    /// to be true such that the transport delegate responses properly.
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    internal override void HandleResponse(MessageHeader header, TSetTimeTriggerRsp response)
    {
        this.Payload = response;
        this.MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class DataResponseHandler2 : GenericHandlerWithResponse
{

    private KTimeRsp _responsePayload;
    public KTimeRsp Response
    {
        get { return _responsePayload; }
        private set { _responsePayload = value; }
    }

    public DataResponseHandler2()
        : base()
    {
        // Starts with an empty response object, so after a timeout Response is non-null but holds
        // no reply data.
        this.Response = new KTimeRsp();
    }

    internal override void HandleResponse(MessageHeader header, KTimeRsp response)
    {
        this.Response = response;
        this.MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class ValueResponseHandler : GenericHandlerWithResponse
{

    private KDateRsp _responsePayload;
    public KDateRsp Result
    {
        get { return _responsePayload; }
        private set { _responsePayload = value; }
    }

    public ValueResponseHandler()
        : base()
    {
        // Starts with an empty result object, so after a timeout Result is non-null but holds no
        // reply data.
        this.Result = new KDateRsp();
    }

    internal override void HandleResponse(MessageHeader header, KDateRsp response)
    {
        this.Result = response;
        this.MarkResponseReceived(GenericHandler.SuccessStatus);
    }


}
