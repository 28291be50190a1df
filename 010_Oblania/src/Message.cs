/// <summary>
/// Encodes a message as a kind, an address whose concrete type depends on that kind, twelve 16-bit
/// words, a FixtureProfile2 header and twelve TwoByteRecord items, in that order. On write, the
/// address object serializes itself through IColumnSerializer and is not checked against Kind. On
/// read, deserialize reads Kind first and uses it to choose InterfaceDescriptor, DualWordPayload or
/// WordPayload to decode the address. The three typed address properties are casts of the same
/// field and yield null when the stored object is of another type. serialLength adds up the parts
/// so ToBytes can size its buffer before serialize runs.
/// </summary>
public class Message : IRecordSerializer
{
    public const uint SlotCount = 12;
    public const uint ItemCount = 12;
    private EnumCodec.MessageType kind;
    /// <summary>
    /// Holds one of three address types. On read, Kind decides which one is created.
    /// </summary>
    private IColumnSerializer address;
    private ushort[] words;
    private FixtureProfile2 header;
    private TwoByteRecord[] items;
    
    public EnumCodec.MessageType Kind
    {
        get { return this.kind; }
        set { this.kind = value; }
    }
    
    public IColumnSerializer Address
    {
        get { return this.address; }
        set { this.address = value; }
    }
    
    /// <summary>
    /// Uses as, so it returns null instead of throwing when the address is a DualWordPayload or
    /// WordPayload. The other two address properties behave the same way for their own types.
    /// </summary>
    public InterfaceDescriptor UnicastAddress
    {
        get
        {
            return this.address as InterfaceDescriptor;
        }
    }
    
    public DualWordPayload GroupcastAddress
    {
        get
        {
            return this.address as DualWordPayload;
        }
    }
    
    public WordPayload BroadcastAddress
    {
        get
        {
            return this.address as WordPayload;
        }
    }
    
    public ushort[] Words
    {
        get { return this.words; }
        set { this.words = value; }
    }
    
    public FixtureProfile2 Header
    {
        get { return this.header; }
        set { this.header = value; }
    }
    
    public TwoByteRecord[] Items
    {
        get { return this.items; }
        set { this.items = value; }
    }
    
    /// <summary>
    /// Creates the header and every item so deserialize can read into existing objects. The address
    /// stays null until deserialize or the setter assigns it.
    /// </summary>
    public Message()
    {
        this.words = new ushort[12];
        this.header = new FixtureProfile2();
        this.items = new TwoByteRecord[12];
        for (int _cgen_it = 0; (_cgen_it < this.Items.Length); _cgen_it++)
        {
            this.Items[_cgen_it] = new TwoByteRecord();
        }
    }
    
    public Message(EnumCodec.MessageType kind, IColumnSerializer address, ushort[] words, FixtureProfile2 header, TwoByteRecord[] items)
    {
        this.kind = kind;
        this.address = address;
        this.words = words;
        this.header = header;
        this.items = items;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Kind is written before the address because the reader needs it to choose the address
        // type.
        _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, this.Kind);
        // The address writes its own bytes and returns the offset after them.
        _cgen_offset = this.Address.WriteColumn(_cgen_dest, _cgen_offset);
        for (int i = 0; i < 12; i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Words[i]);
        }
        // The header and each item write through their own WriteTo methods, and each returns the
        // next offset.
        _cgen_offset = this.Header.WriteTo(_cgen_dest, _cgen_offset);
        for (int b = 0; b < 12; b++)
        {
            _cgen_offset = this.Items[b].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    
    public static Message FromBytes(byte[] data)
    {
        return Message.FromBytesAt(data, 0);
    }
    
    public static Message FromBytesAt(byte[] data, int offset)
    {
        Message record = new Message();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out this.kind);
        // Each case creates the address object that matches the kind and has it read its own bytes
        // from the current offset.
        switch (this.Kind)
        {
            case EnumCodec.MessageType.kMessageType_Unicast:
                this.address = new InterfaceDescriptor();
                _cgen_offset = this.Address.ReadColumn(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Groupcast:
                this.address = new DualWordPayload();
                _cgen_offset = this.Address.ReadColumn(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Broadcast:
                this.address = new WordPayload();
                _cgen_offset = this.Address.ReadColumn(_cgen_src, _cgen_offset);
                break;
        }
        // The twelve words follow the address directly, two bytes each, read into the preallocated
        // array.
        for (int i = 0; i < 12; i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.words[i]);
        }
        _cgen_offset = this.Header.ReadFrom(_cgen_src, _cgen_offset);
        for (int b = 0; b < 12; b++)
        {
            _cgen_offset = this.Items[b].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        // The sizes of the kind and the address come from their own helpers.
        _cgen_size += EnumCodec.GetMessageTypeSize(this.Kind);
        _cgen_size += this.Address.ColumnLength();
        // Twelve words at two bytes each give the constant 24.
        _cgen_size += 24; 
        _cgen_size += this.Header.GetSize();
        // The items are summed one by one because each reports its own size.
        for (int b = 0; b < 12; b++)
        {
            _cgen_size += this.Items[b].GetSize();
        }
        return _cgen_size;
    }
    
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21829);
        text += this.Kind;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21812);
        // The address contributes its own ToString text.
        text += this.Address.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21796);
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < 12; i++) {
            text += separator;
            text = ((text + StringLookup.GetString(23326)) + this.Words[i].ToString(StringLookup.GetString(23325)));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21790);
        text += this.Header.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21761);
        separator = StringLookup.GetString(23497);
        // Each item appends its own text. The separator string changes after the first item.
        for (int j = 0; j < 12; j++) {
            text += separator;
            text += this.Items[j].ToString();
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
