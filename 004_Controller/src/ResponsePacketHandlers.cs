using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Oblania.Types;
using Oblania.Controller;
using Oblania.Controller.Response;

/// <summary>
/// Handler that stores the received response body
/// </summary>
public class OblaniaResponsePacketHandler : GenericHandlerWithResponse
{
    private ResponseBody _response;

    public ResponseBody ResponsePacket
    {
        get { return _response;  }
        private set
        {
            _response = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, ResponseBody response)
    {
        ResponsePacket = response;

        // This handler and DataResponseHandler complete through SignalComplete, while the others
        // use MarkResponseReceived.
        SignalComplete(GenericHandler.SuccessStatus);
    }
}

public class SuccessOnlyHandler : GenericHandlerWithResponse
{
    public SuccessOnlyHandler()
    {
    }

    internal override void HandleResponse(MessageHeader header, DeviceReport response)
    {
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class ObjectResponseHandler : GenericHandlerWithResponse
{
    private ObjectResponse _response;

    public ObjectResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public ObjectResponseHandler()
    {
        Source = new ObjectResponse();
    }

    internal override void HandleResponse(MessageHeader header, ObjectResponse response)
    {
        Source = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class ListResponseHandler : GenericHandlerWithResponse
{
    private ListResponse _list;

    public ListResponse List
    {
        get { return _list; }
        private set
        {
            _list = value;
        }
    }

    public ListResponseHandler()
    {
        List = new ListResponse();
    }

    internal override void HandleResponse(MessageHeader header, ListResponse response)
    {
        List = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}
