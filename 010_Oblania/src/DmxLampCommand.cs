/// <summary>
/// Encodes a lamp's DMX setup command as an opcode followed by a payload chosen by that opcode. The
/// add opcode carries a FixtureDefinition, and the remove opcode carries an EmptyPayload2.
/// serialize, deserialize, serialLength and ToString each switch on Opcode with the same two cases,
/// so an opcode outside them produces only the opcode bytes and no payload. ToBytes sizes its
/// buffer through serialLength before writing. FromBytesAt decodes into a default instance whose
/// two payload objects already exist. Each codec call returns the offset just past its data.
/// </summary>
public class DmxLampCommand : SerializableBase
{
    // Private data members.
    private EnumCodec.TSetupDMXForLampOpcode opcode;  // specify what the payload is.
    private FixtureDefinition addPayload;  // add DMX channels to a fixture
    private EmptyPayload2 removePayload;  // remove all DMX data from a fixture

    // Accessors and mutators.
    public EnumCodec.TSetupDMXForLampOpcode Opcode
    {
        get { return opcode; }
        set { opcode = value; }
    }

    public FixtureDefinition AddPayload
    {
        get { return addPayload; }
        set { addPayload = value; }
    }

    public EmptyPayload2 RemovePayload
    {
        get { return removePayload; }
        set { removePayload = value; }
    }

    // Default constructor.
    public DmxLampCommand()
    {
        // Both payloads are created because deserialize may fill either one, depending on the
        // opcode it reads, and it fills them in place rather than replacing them.
        AddPayload = new FixtureDefinition();
        RemovePayload = new EmptyPayload2();
    }

    // Construct from values
    public DmxLampCommand(EnumCodec.TSetupDMXForLampOpcode _opcode, FixtureDefinition _addDMX_payload)
    {
        // Only the add payload is supplied here; serialize touches AddPayload only when Opcode is
        // the add value, so the opcode passed in decides whether the payload is used.
        opcode = _opcode;
        addPayload = _addDMX_payload;
    }

    public DmxLampCommand(EnumCodec.TSetupDMXForLampOpcode _opcode, EmptyPayload2 _removeDMX_payload)
    {
        opcode = _opcode;
        removePayload = _removeDMX_payload;
    }

    
    // Serialize the object and return the data.
    public byte[] ToBytes()
    {
        byte[] dest = new byte[serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    // Serialize the object into the given array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Serialize each member of the object
        _cgen_offset = EnumCodec.WriteSetupDmxForLampOpcode(_cgen_dest, _cgen_offset, Opcode);

        // For remove, EmptyPayload2 writes no bytes, so a remove message is just the opcode's
        // encoding.
        switch ( Opcode )
        {
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
            _cgen_offset = AddPayload.serialize(_cgen_dest, _cgen_offset);
            break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
            _cgen_offset = RemovePayload.serialize(_cgen_dest, _cgen_offset);
            break;
        }
        return _cgen_offset;
    }

    public static DmxLampCommand FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static DmxLampCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        DmxLampCommand newObj = new DmxLampCommand();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = EnumCodec.ReadSetupDmxForLampOpcode(_cgen_src, _cgen_offset, out opcode);

        // The switch tests the opcode just read, so the incoming bytes pick which payload object
        // gets filled.
        switch ( Opcode )
        {
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
            _cgen_offset = AddPayload.deserialize(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
            _cgen_offset = RemovePayload.deserialize(_cgen_src, _cgen_offset);
            break;
        }

        return _cgen_offset;
    }


    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        byte_count += EnumCodec.SizeOfSetupDmxForLampOpcode(Opcode);

        switch ( Opcode )
        {
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
            // For add, this grows with FixtureDefinition's entry count: its info block, one count
            // byte and one DmxOffsetEntry size for each entry, capped at 12 entries.
            byte_count += AddPayload.serialLength();
            break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
            // EmptyPayload2.serialLength returns 0, so this adds nothing.
            byte_count += RemovePayload.serialLength();
            break;
        }
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "opcode: ";
        resultString += Opcode.ToString();

        resultString += ", ";

        switch (Opcode)
        {
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
            resultString += "addDMX_payload: ";
            resultString += AddPayload.ToString();
            break;
        case EnumCodec.TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
            resultString += "removeDMX_payload: ";
            resultString += RemovePayload.ToString();
            break;
        }

        resultString += "}\n";

        return resultString;
    }
}
