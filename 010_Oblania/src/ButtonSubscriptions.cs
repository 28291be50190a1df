/// <summary>
/// The buttons whose presses a keypad reports (SetButtonSubscriptions): a count, then each button
/// as an InterfaceRecord (the button interface, the button's number as the port). An empty list
/// clears the keypad's subscriptions.
/// </summary>
public class ButtonSubscriptions : IRecordSerializer
{
    private ushort count;
    private InterfaceRecord[] buttons;

    public ushort Count { get { return count; } set { count = value; } }
    public InterfaceRecord[] Buttons { get { return buttons; } set { buttons = value; } }

    public ButtonSubscriptions()
    {
        buttons = new InterfaceRecord[0];
    }

    public ButtonSubscriptions(InterfaceRecord[] buttons)
    {
        this.count = (ushort)buttons.Length;
        this.buttons = buttons;
    }

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
        for (int i = 0; i < Count; i++)
        {
            _cgen_offset = Buttons[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static ButtonSubscriptions FromBytes(byte[] _cgen_src)
    {
        ButtonSubscriptions rval = new ButtonSubscriptions();
        rval.deserialize(_cgen_src, 0);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
        buttons = new InterfaceRecord[count];
        for (int i = 0; i < count; i++)
        {
            buttons[i] = new InterfaceRecord();
            _cgen_offset = buttons[i].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int size = 2;
        for (int i = 0; i < Count; i++)
        {
            size += Buttons[i].GetSize();
        }
        return size;
    }
}
