/// <summary>
/// A keypad's timer buttons (SetKeypadTimeTriggers): the master group whose shows they run, a
/// count, then each button's number and the show (time trigger) group it turns on and off. An
/// empty list clears the keypad's timer buttons.
/// </summary>
public class KeypadTimeTriggers : IRecordSerializer
{
    private ushort masterGroup;
    private ushort count;
    private ushort[] buttonNumbers;
    private byte[] showGroups;

    public ushort MasterGroup { get { return masterGroup; } set { masterGroup = value; } }
    public ushort Count { get { return count; } set { count = value; } }
    public ushort[] ButtonNumbers { get { return buttonNumbers; } set { buttonNumbers = value; } }
    public byte[] ShowGroups { get { return showGroups; } set { showGroups = value; } }

    public KeypadTimeTriggers()
    {
        buttonNumbers = new ushort[0];
        showGroups = new byte[0];
    }

    public KeypadTimeTriggers(ushort masterGroup, ushort[] buttonNumbers, byte[] showGroups)
    {
        this.masterGroup = masterGroup;
        this.count = (ushort)buttonNumbers.Length;
        this.buttonNumbers = buttonNumbers;
        this.showGroups = showGroups;
    }

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, MasterGroup);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
        for (int i = 0; i < Count; i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ButtonNumbers[i]);
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ShowGroups[i]);
        }
        return _cgen_offset;
    }

    public static KeypadTimeTriggers FromBytes(byte[] _cgen_src)
    {
        KeypadTimeTriggers rval = new KeypadTimeTriggers();
        rval.deserialize(_cgen_src, 0);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out masterGroup);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
        buttonNumbers = new ushort[count];
        showGroups = new byte[count];
        for (int i = 0; i < count; i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out buttonNumbers[i]);
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out showGroups[i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 4 + Count * 3;
    }
}
