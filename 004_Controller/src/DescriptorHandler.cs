/// <summary>
/// Keeps the descriptor from the last descriptor response and then marks the handler successful;
/// only that override can change Descriptor.
/// </summary>
public class DescriptorHandler : ResponseHandler {
    private DescriptorData2 descriptor;

    public DescriptorData2 Descriptor {
        get {
            return descriptor;
        }

        private set {
            descriptor = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, DescriptorData2 response) {
        Descriptor = response;
        UpdateStatus( HandlerStatus.Success);
    }
}
