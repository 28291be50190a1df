/*
 * Keeps the DescriptorInfo reply as Descriptor and reports success. It starts from a new
 * DescriptorInfo, so the property has a value before a reply, and each reply replaces it.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class DescriptorHandler2 : GenericHandlerWithResponse
{
    private DescriptorInfo descriptor;

    public DescriptorInfo Descriptor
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

    public DescriptorHandler2()
    {
        Descriptor = new DescriptorInfo();
    }


    internal override void HandleResponse(MessageHeader header, DescriptorInfo response)
    {
        Descriptor = response;
        MarkResponseReceived(SuccessStatus);
    }
}
