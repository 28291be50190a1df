/// <summary>
/// Holds one keypad button record and converts it to and from a flat byte layout: a button-type
/// enum, a one-byte number, a two-byte id, a four-byte signed brightness, a one-byte option field
/// and four two-byte group entries. Serialize and Deserialize walk these fields in the same order.
/// Each codec call takes the current offset and returns the offset just past what it handled, so
/// the final value is where the next record starts. ToBytes sizes its buffer from SerialLength
/// before serializing, so those two methods must list the same fields. ToString gives a one-line
/// debug dump.
/// </summary>
public class ButtonChunk : ICursorCodec {
public const uint GroupCount = 4;
/// file: keypad_buttons.h v60
/// R32 type; = TKeypadButtonType (enum)
private EnumCodec.TKeypadButtonType buttonKind;
/// file: keypad_buttons.h v60
/// uint8_t btnNum;
private byte buttonNumber;
/// file: keypad_buttons.h v60
/// uint16_t btnId;
private ushort buttonId;
/// file: keypad_buttons.h v60
/// int32_t brightness;
private int brightness;
/// file: keypad_buttons.h v60
/// uint8_t offOptionsInverse;
private byte offOptionsInverse;
/// file: keypad_buttons.h v60
/// uint16_t masterGroup[kFPMasterGroupMaxSize]; = 4 (def)
private ushort[] masterGroup;
    public EnumCodec.TKeypadButtonType ButtonType {
        get {
            return buttonKind;
        }
        set {
            buttonKind = value;
        }
    }
    public byte ButtonNumber {
        get {
            return buttonNumber;
        }
        set {
            buttonNumber = value;
        }
    }
    public ushort ButtonId {
        get {
            return buttonId;
        }
        set {
            buttonId = value;
        }
    }
    public int Brightness {
        get {
            return brightness;
        }
        set {
            brightness = value;
        }
    }
    public byte OffOptionsInverse {
        get {
            return offOptionsInverse;
        }
        set {
            offOptionsInverse = value;
        }
    }
    public ushort[] MasterGroup {
        get {
            return masterGroup;
        }
        set {
            masterGroup = value;
        }
    }
    /// <summary>
    /// Allocates the four group slots that Serialize, Deserialize and ToString index, so a new
    /// button writes four zero entries.
    /// </summary>
    public ButtonChunk() {
        masterGroup = new ushort[4];
    }
    /// <summary>
    /// Stores masterGroupValue by reference without checking its length. It must hold at least four
    /// entries, or Serialize and ToString throw IndexOutOfRangeException.
    /// </summary>
    public ButtonChunk(
        EnumCodec.TKeypadButtonType buttonTypeValue, 
        byte buttonNumberValue, 
        ushort buttonIdValue, 
        int brightnessValue, 
        byte offOptionsInverseValue, 
        ushort[] masterGroupValue
        ) {
        buttonKind = buttonTypeValue;
        buttonNumber = buttonNumberValue;
        buttonId = buttonIdValue;
        brightness = brightnessValue;
        offOptionsInverse = offOptionsInverseValue;
        masterGroup = masterGroupValue;
    }
    /// file: keypad_buttons.h v60
    /// struct {
    /// R32 type; = TKeypadButtonType (enum)
    /// uint8_t btnNum;
    /// uint16_t btnId;
    /// int32_t brightness;
    /// uint8_t offOptionsInverse;
    /// uint16_t masterGroup[kFPMasterGroupMaxSize]; = 4 (def)
    /// } 
    public byte [] ToBytes () {
        // The buffer is sized from the same field list Serialize writes, so nothing is left over
        // at the end.
        byte [] b = new byte [SerialLength ()];
        Serialize (b, 0);
        return b;
    }
    /// <summary>
    /// Writes starting at offset and returns the offset after the last byte; the buffer needs
    /// SerialLength() bytes free from offset.
    /// </summary>
    public int Serialize (byte [] buffer, int offset) {
        offset = EnumCodec.WriteTKeypadButtonType (buffer, offset, ButtonType);
        offset = PrimitiveCodec.WriteByte (buffer, offset, ButtonNumber);
        offset = PrimitiveCodec.WriteUInt16 (buffer, offset, ButtonId);
        offset = PrimitiveCodec.WriteInt32 (buffer, offset, Brightness);
        offset = PrimitiveCodec.WriteByte (buffer, offset, OffOptionsInverse);
        { // masterGroup
            // The count is fixed at four whatever the array's length, so any extra entries are not
            // written.
            int c = 4;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.WriteUInt16 (buffer, offset, MasterGroup[i]);
            }
        } // masterGroup
        return offset;
    }
    public static ButtonChunk FromBytes (byte [] data) {
        return FromBytesAt (data, 0);
    }
    public static ButtonChunk FromBytesAt (byte [] data, int offset) {
        // The default constructor supplies the four-slot group array that Deserialize fills in
        // place.
        var r = new ButtonChunk ();
        r.Deserialize (data, offset);
        return r;
    }
    /// <summary>
    /// Reads the fields in the order Serialize writes them and fills the existing masterGroup array
    /// in place, so an array handed in earlier through MasterGroup is overwritten. Returns the
    /// offset just past the record.
    /// </summary>
    public int Deserialize (byte [] buffer, int offset) {
        offset = EnumCodec.ReadTKeypadButtonType (buffer, offset, out buttonKind);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out buttonNumber);
        offset = PrimitiveCodec.ReadUInt16 (buffer, offset, out buttonId);
        offset = PrimitiveCodec.ReadInt32 (buffer, offset, out brightness);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out offOptionsInverse);
        { // masterGroup
            int c = 4;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.ReadUInt16 (buffer, offset, out masterGroup[i]);
            }
        } // masterGroup
        return offset;
    }
    /// <summary>
    /// The fixed part is 1 + 2 + 4 + 1 + 4 × 2 = 16 bytes, plus whatever EnumCodec reports for the
    /// button type. If that were 4 bytes, the total would be 20.
    /// </summary>
    public int SerialLength () {
        int sizeNeeded = 0;
        sizeNeeded += EnumCodec.GetTKeypadButtonTypeSize (ButtonType);
        sizeNeeded += 1; // btnNum
        sizeNeeded += 2; // btnId
        sizeNeeded += 4; // brightness
        sizeNeeded += 1; // offOptionsInverse
        {
            uint len = 4;
            sizeNeeded += (int)len * 2;
        }
        return sizeNeeded;
    }
    public override string ToString () {
        string s = "{";
        s += "type: ";
        s += ButtonType;
        s += ", ";
        s += "btnNum: ";
        // "x2" pads to two lowercase hex digits, so a button number of 10 prints as 0x0a; the id
        // uses four digits.
        s += "0x" + ButtonNumber.ToString ("x2");
        s += ", ";
        s += "btnId: ";
        s += "0x" + ButtonId.ToString ("x4");
        s += ", ";
        s += "brightness: ";
        s += Brightness;
        s += ", ";
        s += "offOptionsInverse: ";
        s += "0x" + OffOptionsInverse.ToString ("x2");
        s += ", ";
        s += "masterGroup: ";
        {
            string l = "[";
            for (int i = 0; i < 4; ++i) {
                s += l;
                s += "0x" + MasterGroup [i].ToString ("x4");
                l = ", ";
            }
            s += "]";
        }
        // Each dump ends with a newline, so a record nested in another's dump ends its own line.
        s += "}\n";
        return s;
    }
    // Aliases of the button's fields: each gets and sets the field it returns.
    public EnumCodec.TKeypadButtonType buttonType { get { return buttonKind; } set { buttonKind = value; } }
    /// <summary>
    /// state shares buttonNumber with ButtonNumber, so setting either changes both. The aliases
    /// around it pair the same way with ButtonType, ButtonId, Brightness, OffOptionsInverse and
    /// MasterGroup.
    /// </summary>
    public byte state { get { return buttonNumber; } set { buttonNumber = value; } }
    public ushort capSenseMap { get { return buttonId; } set { buttonId = value; } }
    public int buttonHoldTimeMS { get { return brightness; } set { brightness = value; } }
    public byte settingsIndexActiveOptions { get { return offOptionsInverse; } set { offOptionsInverse = value; } }
    public ushort[] pwmMultipliersForLighter_For_CCT { get { return masterGroup; } set { masterGroup = value; } }
}
