// The address info and record its criteria take: 010's Key8 (the extended PAN id) and Key16 (the
// network key), as NetworkParameters (its Criteria) holds them.
using AddressInfo = Key8;
using AddressRecord = Key16;

/// <summary>
/// Holds the group, port and info from either an address response or a descriptor response, and
/// builds a Criteria from them. Both overrides fill the same four properties in the same order and
/// differ only in where they read the fields.
/// </summary>
public class AddressHandler : ResponseHandler {
    private byte group;
    private ushort port;
    private AddressInfo info;
    private Criteria address;

    public byte Group {
        get {
            return group;
        }

        set {
            group = value;
        }
    }

    public ushort Port {
        get {
            return port;
        }

        set {
            port = value;
        }
    }

    public AddressInfo Info {
        get {
            return info;
        }

        set {
            info = value;
        }
    }

    public Criteria Address {
        get {
            return address;
        }

        set {
            address = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, AddressResponse response) {
        Group = response.Group;
        Port = response.Port;
        Info = response.Info;
        // The Criteria takes the response's port, info and group, with a newly constructed
        // AddressRecord and OblaniaEUI64 between them, so those two slots carry only their default
        // contents.
        Address = new Criteria( response.Port, response.Info, new AddressRecord(), new Oblania.Generated.OblaniaEUI64(), response.Group);
        UpdateStatus( HandlerStatus.Success);
    }

    internal override void HandleResponse( ResponseHeader header, DescriptorResponse2 response) {
        Group = response.Descriptor.Group;
        Port = response.Descriptor.Port;
        Info = response.Descriptor.Info;
        // This is the same construction as the address-response override, with every field read
        // from the response's Descriptor instead.
        Address = new Criteria( response.Descriptor.Port, response.Descriptor.Info, new AddressRecord(), new Oblania.Generated.OblaniaEUI64(), response.Descriptor.Group);
        UpdateStatus( HandlerStatus.Success);
    }
}
