/*
 * Encodes a message type, one address chosen by that type, and a target interface type. The switch
 * on MessageType appears in serialize, deserialize, serialLength and ToString, and all four pick
 * the same branch: a groupcast uses the PanLogicalAddress, a local message the InterfaceChannel, a
 * unicast the ExtendedAddress, and any other type writes no address at all, so the interface type
 * follows right after the message type. Only the selected address is touched, so the other two are
 * never read or written.
 */
using System;
namespace Oblania.Types;

public class RoutedMessage : SerializableBase
{
    #region Fields
    private EnumCodec.MessageType _messageType;
    private PanLogicalAddress _groupcastAddr;
    private InterfaceChannel _localAddr;
    private ExtendedAddress _unicastAddr;
    private EnumCodec.InterfaceType _targetInterface;
    #endregion

    #region Properties

    public EnumCodec.MessageType MessageType {
        get { return _messageType; }
        set { _messageType = value; }
    }

    public PanLogicalAddress GroupcastAddress {
        get { return _groupcastAddr; }
        set { _groupcastAddr = value; }
    }

    public InterfaceChannel LocalAddress {
        get { return _localAddr; }
        set { _localAddr = value; }
    }

    public ExtendedAddress UnicastAddress {
        get { return _unicastAddr; }
        set { _unicastAddr = value; }
    }

    public EnumCodec.InterfaceType InterfaceType {
        get { return _targetInterface; }
        set { _targetInterface = value; }
    }
    #endregion

    public RoutedMessage()
    {
        // All three address objects are created because deserialize reads into whichever existing
        // one the incoming message type selects; nothing there allocates a new one.
        _groupcastAddr = new PanLogicalAddress();
        _localAddr = new InterfaceChannel();
        _unicastAddr = new ExtendedAddress();
    }
    // all-args constructor
    public RoutedMessage(EnumCodec.MessageType messageType, PanLogicalAddress groupcastAddr, EnumCodec.InterfaceType targetInterface)
    {
        // Each of these constructors sets only one address and leaves the other two null, so the
        // message type passed must be the one that selects that address, since serialize and
        // serialLength dereference the selected one.
        this._messageType = messageType;
        this._groupcastAddr = groupcastAddr;
        this._targetInterface = targetInterface;
    }
    // all-args constructor
    public RoutedMessage(EnumCodec.MessageType messageType, InterfaceChannel localAddr, EnumCodec.InterfaceType targetInterface)
    {
        this._messageType = messageType;
        this._localAddr = localAddr;
        this._targetInterface = targetInterface;
    }
    // all-args constructor
    public RoutedMessage(EnumCodec.MessageType messageType, ExtendedAddress unicastAddr, EnumCodec.InterfaceType targetInterface)
    {
        this._messageType = messageType;
        this._unicastAddr = unicastAddr;
        this._targetInterface = targetInterface;
    }

    public byte[] ToBytes()
    {
        byte[] ___dest = new byte[serialLength()];
        this.serialize(___dest, 0);
        return ___dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, this.MessageType);
        // The type is written before the address so a reader knows which address layout follows
        // before it reaches those bytes.
        switch (this.MessageType)
        {
            case EnumCodec.MessageType.kMessageType_Groupcast:
                _cgen_offset = this.GroupcastAddress.Serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Local:
                _cgen_offset = this.LocalAddress.SerializeTo(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Unicast:
                _cgen_offset = this.UnicastAddress.Serialize(_cgen_dest, _cgen_offset);
                break;
            // A type outside the three addressed cases adds no bytes here; such a message is
            // encoded as just the two enum values.
            default:
                break;
        }
        _cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, this.InterfaceType);
        return _cgen_offset;
    }

    public static RoutedMessage FromBytes(byte[] _cgen_src)
    {
        return RoutedMessage.FromBytesAt(_cgen_src, 0);
    }

    public static RoutedMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        RoutedMessage result = new RoutedMessage();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The message type must be read before the switch below, since it alone decides how many
        // bytes the address occupies.
        _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out _messageType);
        switch (this.MessageType)
        {
            case EnumCodec.MessageType.kMessageType_Groupcast:
                _cgen_offset = this.GroupcastAddress.Deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Local:
                _cgen_offset = this.LocalAddress.DeserializeFrom(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Unicast:
                _cgen_offset = this.UnicastAddress.Deserialize(_cgen_src, _cgen_offset);
                break;
            default:
                break;
        }
        _cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out _targetInterface);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ___length = 0;
        // Example: a unicast message totals the message type size, the extended address length and
        // the interface type size; any other unlisted type totals only the two enum sizes.
        ___length += EnumCodec.MessageTypeLength(this.MessageType);
        switch (this.MessageType)
        {
            case EnumCodec.MessageType.kMessageType_Groupcast:
                ___length += this.GroupcastAddress.SerialLength();
                break;
            case EnumCodec.MessageType.kMessageType_Local:
                ___length += this.LocalAddress.GetSerializedLength();
                break;
            case EnumCodec.MessageType.kMessageType_Unicast:
                ___length += this.UnicastAddress.SerialLength();
                break;
            default:
                break;
        }
        ___length += EnumCodec.InterfaceTypeLength(this.InterfaceType);

        return ___length;
    }

    override public string ToString()
    {
        String ___result = "{";
        ___result += "message_type: ";
        ___result += this.MessageType.ToString();
        ___result += ", ";
        // Only the selected address is printed, so the output names the same field that serialize
        // would have written.
        switch (this.MessageType)
        {
            case EnumCodec.MessageType.kMessageType_Groupcast:
                ___result += "groupcast_addr: ";
                ___result += this.GroupcastAddress.ToString();
                break;
            case EnumCodec.MessageType.kMessageType_Local:
                ___result += "local_addr: ";
                ___result += this.LocalAddress.ToString();
                break;
            case EnumCodec.MessageType.kMessageType_Unicast:
                ___result += "unicast_addr: ";
                ___result += this.UnicastAddress.ToString();
                break;
            default:
                break;
        }
        ___result += ", ";
        ___result += "target_interface: ";
        ___result += this.InterfaceType.ToString();
        ___result += "}\n";
        return ___result;
    }
}
/* EOF */
