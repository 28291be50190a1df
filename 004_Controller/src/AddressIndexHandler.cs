/*
 * Stores the address, and optionally its index, from a device response, then signals success so
 * the waiting request can finish. IsValid becomes true only once an AddressIndexPayload has been
 * handled.
 */
using Oblania.Generated;

public class AddressIndexHandler : ResponseHandler
{
    private AddressValue address;
    public AddressValue Address
    {
        get
        {
            return address;
        }

        private set
        {
            address = value;
        }
    }

    private ushort index;
    public ushort Index
    {
        get
        {
            return index;
        }

        private set
        {
            index = value;
        }
    }

    private bool isValid;
    public bool IsValid
    {
        get
        {
            return isValid;
        }

        private set
        {
            isValid = value;
        }
    }

    public AddressIndexHandler()
    {
        Address = new AddressValue();
        // Index starts at 65535 and IsValid at false, which together mark that no indexed entry
        // has been received yet.
        Index = ushort.MaxValue;
        IsValid = false;
    }

    internal override void HandleResponse(ResponseHeader header, AddressPayload response)
    {
        // An AddressPayload carries no index, so Index and IsValid keep whatever values they
        // already held.
        Address = response.Address;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }

    internal override void HandleResponse(ResponseHeader header, AddressIndexPayload response)
    {
        // Save off the address, and its index...
        Address = response.Entry.Address;
        Index = response.Entry.Index;
        IsValid = true;

        // Signal that the request was processed successfully...
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
