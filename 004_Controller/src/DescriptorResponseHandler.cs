/*
 * Records the DescriptorValue from a device response and marks the request successful. Descriptor
 * holds a default instance until the response arrives.
 */
using Oblania.Generated;

public class DescriptorResponseHandler : ResponseHandler
{
    private DescriptorValue descriptor;
    public DescriptorValue Descriptor
    {
        get
        {
            return descriptor;
        }

        private set
        {
            descriptor = value;
        }
    }

    public DescriptorResponseHandler()
    {
        Descriptor = new DescriptorValue();
    }

    internal override void HandleResponse(ResponseHeader header, DescriptorValue response)
    {
        Descriptor = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
