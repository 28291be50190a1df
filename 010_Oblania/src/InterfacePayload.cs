/*
 * Encodes a tagged union: an interface-type tag followed by the body of whichever payload that tag
 * selects. WriteTo, ReadFrom, GetSerializedLength and ToString each switch on Kind with the same
 * cases, and each case touches one payload field only. ZigBee, Usb, SPI, Gphy, GphyRepeater, Eth
 * and Wifi use WriteGroup, ReadGroup and GroupLength on their payloads, while GroupUnicast uses
 * WriteTo, ReadFrom and GetSize. A new kind therefore needs a matching case in all four switches,
 * or the size, the bytes written and the bytes read will disagree.
 */
using System;



public class InterfacePayload {

    /// <summary>
    /// The discriminator; it is encoded first, and on read its freshly decoded value decides which
    /// payload field the following bytes belong to.
    /// </summary>
    private EnumCodec.InterfaceType _kind;
    /// <summary>
    /// Each payload field is used only while Kind names it; the others are kept but neither
    /// written, read, sized nor printed.
    /// </summary>
    private ZigbeeAddress _zigBeePayload;
    private CounterPayload2 _usbPayload;
    private IdentifierPayload _spiPayload;
    private WrappedPayload _gphyPayload;
    /// <summary>
    /// Shares its type with GphyPayload but is a separate field, chosen only when Kind is
    /// GphyRepeater.
    /// </summary>
    private WrappedPayload _gphyRepeaterPayload;
    private IdentifierPair _ethPayload;
    /// <summary>
    /// Same type as EthPayload; which of the two is used depends only on Kind being Eth or Wifi.
    /// </summary>
    private IdentifierPair _wifiPayload;
    private ShortValuePayload _groupUnicastPayload;
    
    
    #region Accessors

    public EnumCodec.InterfaceType Kind { 
        get { return _kind; } set { _kind = value; } 
    }
    public ZigbeeAddress ZigBeePayload { 
        get { return _zigBeePayload; } set { _zigBeePayload = value; } 
    }
    public CounterPayload2 UsbPayload { 
        get { return _usbPayload; } set { _usbPayload = value; } 
    }
    public IdentifierPayload SpiPayload { 
        get { return _spiPayload; } set { _spiPayload = value; } 
    }
    public WrappedPayload GphyPayload { 
        get { return _gphyPayload; } set { _gphyPayload = value; } 
    }
    public WrappedPayload GphyRepeaterPayload { 
        get { return _gphyRepeaterPayload; } set { _gphyRepeaterPayload = value; } 
    }
    public IdentifierPair EthPayload { 
        get { return _ethPayload; } set { _ethPayload = value; } 
    }
    public IdentifierPair WifiPayload { 
        get { return _wifiPayload; } set { _wifiPayload = value; } 
    }
    public ShortValuePayload GroupUnicastPayload { 
        get { return _groupUnicastPayload; } set { _groupUnicastPayload = value; } 
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Allocates every payload object so that ReadFrom can fill whichever one the decoded tag
    /// selects without meeting a null field.
    /// </summary>
    public InterfacePayload() {
        _zigBeePayload = new ZigbeeAddress();
        _usbPayload = new CounterPayload2();
        _spiPayload = new IdentifierPayload();
        _gphyPayload = new WrappedPayload();
        _gphyRepeaterPayload = new WrappedPayload();
        _ethPayload = new IdentifierPair();
        _wifiPayload = new IdentifierPair();
        _groupUnicastPayload = new ShortValuePayload();
    }

    
    /// <summary>
    /// The typed constructors set Kind and one payload field only, leaving the other payload fields
    /// null, so Kind must name the field that was passed or the switches will reach a null
    /// reference.
    /// </summary>
    public InterfacePayload(EnumCodec.InterfaceType kind, ZigbeeAddress zigBeePayload) {
        _kind = kind;
        _zigBeePayload = zigBeePayload;
    }
    
    public InterfacePayload(EnumCodec.InterfaceType kind, CounterPayload2 usbPayload) {
        _kind = kind;
        _usbPayload = usbPayload;
    }
    
    public InterfacePayload(EnumCodec.InterfaceType kind, IdentifierPayload spiPayload) {
        _kind = kind;
        _spiPayload = spiPayload;
    }
    
    /// <summary>
    /// Fills GphyPayload only, so it matches Kind Gphy; a GphyRepeater payload has to be assigned
    /// through GphyRepeaterPayload.
    /// </summary>
    public InterfacePayload(EnumCodec.InterfaceType kind, WrappedPayload gphyPayload) {
        _kind = kind;
        _gphyPayload = gphyPayload;
    }
    
    /// <summary>
    /// Fills EthPayload only, so it matches Kind Eth; a Wifi payload has to be assigned through
    /// WifiPayload.
    /// </summary>
    public InterfacePayload(EnumCodec.InterfaceType kind, IdentifierPair ethPayload) {
        _kind = kind;
        _ethPayload = ethPayload;
    }
    
    public InterfacePayload(EnumCodec.InterfaceType kind, ShortValuePayload groupUnicastPayload) {
        _kind = kind;
        _groupUnicastPayload = groupUnicastPayload;
    }
    
    #endregion

    #region Serialization/Deserialization

    
    /**
     * Serialize the contents of this message into the byte array
     * <p>
     * @return a packed message
     */
     public byte[] ToBytes() {
        // The buffer is sized from the current Kind and its selected payload, so both must be set
        // before calling this.
        byte[] bytebuf = new byte[GetSerializedLength()];
        WriteTo(bytebuf, 0);
        return bytebuf;
     }

    /** <p>
     * @aparam _cgen_dest
     * @aparam _cgen_offset */
    public int WriteTo(byte[] _cgen_dest, int _cgen_offset) {
        // The tag is written before the body, and the body's start offset is the one returned by
        // the tag write.
        _cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, Kind);
        switch (Kind) {
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
			_cgen_offset = ZigBeePayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
			_cgen_offset = UsbPayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
			_cgen_offset = SpiPayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
			_cgen_offset = GphyPayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
			_cgen_offset = GphyRepeaterPayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
			_cgen_offset = EthPayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
			_cgen_offset = WifiPayload.WriteGroup(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
			_cgen_offset = GroupUnicastPayload.WriteTo(_cgen_dest, _cgen_offset);
			break;
		// Timer and SAT_TxnManager carry no body, so for them only the tag is written; a Kind
		// matched by no case also ends up with just the tag.
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
			break;
		}
        return _cgen_offset;
    }

    /**
     * De-Serializes byte data into a message
     * <p>
     * @aparam _cgen_src
     * @return deserialized message context
     */
    public static InterfacePayload Parse(byte[] _cgen_src) {
        return ParseAt(_cgen_src, 0);
    }

    /**
     * <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return deserialized message context
     */
    public static InterfacePayload ParseAt(byte[] _cgen_src, int _cgen_offset) {
        // This works for every kind because the default constructor has already allocated all
        // payload objects; the end offset from ReadFrom is discarded.
        InterfacePayload _cgen_msg = new InterfacePayload();
        _cgen_msg.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_msg;
    }

    /** <p>
     * @aparam _cgen_src
     * @aparam _cgen_offset
     * @return _cgen_offset */
    public int ReadFrom(byte[] _cgen_src, int _cgen_offset) {
        // The tag has to be decoded into _kind before the switch, since the switch reads Kind to
        // pick the payload; for a kind with no body the returned offset stops right after the tag.
        _cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out _kind);
		switch (Kind) {
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
			_cgen_offset = ZigBeePayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
			_cgen_offset = UsbPayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
			_cgen_offset = SpiPayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
			_cgen_offset = GphyPayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
			_cgen_offset = GphyRepeaterPayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
			_cgen_offset = EthPayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
			_cgen_offset = WifiPayload.ReadGroup(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
			_cgen_offset = GroupUnicastPayload.ReadFrom(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
			break;
		}
        return _cgen_offset;
    }

    /**
     * Returns the serialized size of this context based on context values
     * <p>
     */
    public int GetSerializedLength() {
        int length = 0;
        // For example, with Kind Usb the length is the tag size plus UsbPayload.GroupLength(),
        // while with Kind Timer it is just the tag size.
        length += EnumCodec.GetInterfaceTypeSize(Kind);
		switch (Kind) {
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
			length += ZigBeePayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
			length += UsbPayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
			length += SpiPayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
			length += GphyPayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
			length += GphyRepeaterPayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
			length += EthPayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
			length += WifiPayload.GroupLength();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
			length += GroupUnicastPayload.GetSize();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
			break;
		}
        return length;
    }
    
    #endregion

    #region String Handling

    public override string ToString() {
        string @__result__ = StringLookup.GetString(23614);
		@__result__ += StringLookup.GetString(95980);
		@__result__ += ((System.Object)Kind).ToString();
		@__result__ += StringLookup.GetString(23589);
        // Prints the Kind line first and then only the label and text of the active payload;
        // bodiless kinds add nothing here.
        switch (Kind) {
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
			@__result__ += StringLookup.GetString(95965);
			@__result__ += ZigBeePayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
			@__result__ += StringLookup.GetString(95926);
			@__result__ += UsbPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
			@__result__ += StringLookup.GetString(95908);
			@__result__ += SpiPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
			@__result__ += StringLookup.GetString(95890);
			@__result__ += GphyPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
			@__result__ += StringLookup.GetString(95873);
			@__result__ += GphyRepeaterPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
			@__result__ += StringLookup.GetString(96120);
			@__result__ += EthPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
			@__result__ += StringLookup.GetString(96086);
			@__result__ += WifiPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
			@__result__ += StringLookup.GetString(96069);
			@__result__ += GroupUnicastPayload.ToString();
			break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
			break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
			break;
		}
        @__result__ += StringLookup.GetString(24020);
        return @__result__;
    }

    #endregion
}
