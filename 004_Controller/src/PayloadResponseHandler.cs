using System;
using System.Linq;

/// <summary>
/// Object containing the payload data read from the unit
/// </summary>
public class PayloadResponseHandler : ResponseHandler
{
    private PayloadData2 payload;

    public PayloadData2 Payload
    {
        get { return payload; }
        private set { payload = value; }
    }

    internal override void HandleResponse(ResponseHeader header, PayloadReply response)
    {
        // Stores the payload and finishes through Complete2, the same as ObjectResponseHandler.
        Payload = response.Payload;

        Complete2(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Returns the model data read from the unit
/// </summary>
public class ModelResponseHandler : ResponseHandler
{
    private ModelData model;

    public ModelData Model
    {
        get { return model; }
        private set { model = value; }
    }

    public ModelResponseHandler()
    {

        // Starts with an empty model so Model is not null before a reply arrives.
        Model = new ModelData();
    }

    internal override void HandleResponse(ResponseHeader header, ModelData response)
    {
        Model = response;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }

}
