/*
 * Keeps the ResultInfo reply in the public Result field, which starts as a new ResultInfo, and
 * reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class ResultHandler3 : GenericHandlerWithResponse
{
    public ResultInfo Result;
    internal override void HandleResponse(MessageHeader header, ResultInfo response)
    {
        Result = response;
        MarkResponseReceived(SuccessStatus);
    }

    public ResultHandler3()
    {
        Result = new ResultInfo();
    }
}
