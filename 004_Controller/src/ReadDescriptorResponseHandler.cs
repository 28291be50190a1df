/// <summary>
/// Handles two descriptor reply shapes. The plain reply sets only Descriptor, while the offset
/// reply also sets Offset and HasExtension, and both finish through Complete2 with success.
/// </summary>
public class ReadDescriptorResponseHandler : ResponseHandler
{
    private AttributeSet descriptor;
    private uint offset;
    private bool hasExtension;

    public AttributeSet Descriptor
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

    public uint Offset
    {
        get
        {
            return offset;
        }

        private set
        {
            offset = value;
        }
    }

    public bool HasExtension
    {
        get
        {
            return hasExtension;
        }

        private set
        {
            hasExtension = value;
        }
    }

    public ReadDescriptorResponseHandler()
    {
    }

    internal override void HandleResponse(ResponseHeader header,
        TDescriptorResp response)
    {
        // Offset and HasExtension are left unchanged here, so after a plain reply they may still
        // hold an earlier offset reply's values or their defaults.
        Descriptor = response.descriptor;

        Complete2(SuccessStatus);
    }

    internal override void HandleResponse(ResponseHeader header,
        TDescriptorOffsetResp response)
    {
        Descriptor = response.descriptor;
        Offset = response.offset;
        // Any nonzero extension value counts as true.
        HasExtension = response.extension != 0;

        Complete2(SuccessStatus);
    }
}
