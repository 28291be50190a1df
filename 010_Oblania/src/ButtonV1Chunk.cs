/*
 * Holds one keypad button in a variable-length byte layout. Fixed fields (type enum, number, id,
 * brightness and an editable byte) are followed by two counted lists, each written as a one-byte
 * count and then that many two-byte entries, capped at 32. Serialize, Deserialize, SerialLength
 * and ToString all apply the same min(count, 32) rule, so the reported size and the bytes handled
 * agree for any count. Each codec call threads the offset through and returns where the next field
 * starts. FaceplateStorageRecord builds this class when a record's header selects the version 1
 * button chunk.
 */
using System;

/// <summary>
/// The two constants hold the list capacity of 32. ToString compares against them, while the codecs
/// and SerialLength use the literal 32.
/// </summary>
public class ButtonV1Chunk : ICursorCodec {
public const uint MaxSyncLength = 32;
public const uint MaxExclusiveLength = 32;
/// file: keypad_buttons.h v60
/// R32 type; = TKeypadButtonType (enum)
private EnumCodec.TKeypadButtonType buttonType;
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
/// uint8_t editable;
private byte editable;
/// file: keypad_buttons.h v60
/// uint8_t sync_length;
private byte syncLength;
/// file: keypad_buttons.h v60
/// uint16_t sync[kFPSyncGroupMaxSize]; = 32 (def)
/// 
/// # byte size determined by length
private ushort[] sync;
/// file: keypad_buttons.h v60
/// uint8_t exclusive_length;
private byte exclusiveLength;
/// file: keypad_buttons.h v60
/// uint16_t exclusive[kFPExclusiveGroupMaxSize]; = 32 (def)
/// 
/// # byte size determined by length
private ushort[] exclusive;
    public EnumCodec.TKeypadButtonType ButtonType {
        get {
            return buttonType;
        }
        set {
            buttonType = value;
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
    public byte Editable {
        get {
            return editable;
        }
        set {
            editable = value;
        }
    }
    public byte SyncLength {
        get {
            return syncLength;
        }
        set {
            syncLength = value;
        }
    }
    public ushort[] Sync {
        get {
            return sync;
        }
        set {
            sync = value;
        }
    }
    public byte ExclusiveLength {
        get {
            return exclusiveLength;
        }
        set {
            exclusiveLength = value;
        }
    }
    public ushort[] Exclusive {
        get {
            return exclusive;
        }
        set {
            exclusive = value;
        }
    }
    /// <summary>
    /// Both lists get full 32-slot arrays, so Deserialize can fill up to 32 entries whatever count
    /// it reads.
    /// </summary>
    public ButtonV1Chunk() {
        sync = new ushort[32];
        exclusive = new ushort[32];
    }
    /// <summary>
    /// Counts and arrays are stored as given, unchecked. Each array must hold at least min(count,
    /// 32) entries, or Serialize and ToString throw IndexOutOfRangeException.
    /// </summary>
    public ButtonV1Chunk(
        EnumCodec.TKeypadButtonType buttonTypeValue, 
        byte buttonNumberValue, 
        ushort buttonIdValue, 
        int brightnessValue, 
        byte editableValue, 
        byte syncLengthValue, 
        ushort[] syncValue, 
        byte exclusiveLengthValue, 
        ushort[] exclusiveValue
        ) {
        buttonType = buttonTypeValue;
        buttonNumber = buttonNumberValue;
        buttonId = buttonIdValue;
        brightness = brightnessValue;
        editable = editableValue;
        syncLength = syncLengthValue;
        sync = syncValue;
        exclusiveLength = exclusiveLengthValue;
        exclusive = exclusiveValue;
    }
    /// file: keypad_buttons.h v60
    /// struct {
    /// R32 type; = TKeypadButtonType (enum)
    /// uint8_t btnNum;
    /// uint16_t btnId;
    /// int32_t brightness;
    /// uint8_t editable;
    /// uint8_t sync_length;
    /// uint16_t sync[kFPSyncGroupMaxSize]; = 32 (def)
    /// uint8_t exclusive_length;
    /// uint16_t exclusive[kFPExclusiveGroupMaxSize]; = 32 (def)
    /// } 
    public byte [] ToBytes () {
        byte [] b = new byte [SerialLength ()];
        Serialize (b, 0);
        return b;
    }
    /// <summary>
    /// Count bytes are written as stored, even above 32, but only the first min(count, 32) entries
    /// follow. For example, a count of 40 writes the byte 40 and then 32 entries.
    /// </summary>
    public int Serialize (byte [] buffer, int offset) {
        offset = EnumCodec.WriteTKeypadButtonType (buffer, offset, ButtonType);
        offset = PrimitiveCodec.WriteByte (buffer, offset, ButtonNumber);
        offset = PrimitiveCodec.WriteUInt16 (buffer, offset, ButtonId);
        offset = PrimitiveCodec.WriteInt32 (buffer, offset, Brightness);
        offset = PrimitiveCodec.WriteByte (buffer, offset, Editable);
        offset = PrimitiveCodec.WriteByte (buffer, offset, SyncLength);
        { // sync
            // The loop stops at whichever comes first, the count or 32; a count of 0 writes
            // nothing after the count byte.
            for (int i = 0;
                (((i < SyncLength) 
                && (i < 32)));
                ++i) {
                offset = PrimitiveCodec.WriteUInt16 (buffer, offset, Sync[i]);
            }
        } // sync
        // The exclusive count follows directly after the last sync entry written, so its position
        // depends on SyncLength.
        offset = PrimitiveCodec.WriteByte (buffer, offset, ExclusiveLength);
        { // exclusive
            for (int i = 0;
                (((i < ExclusiveLength) 
                && (i < 32)));
                ++i) {
                offset = PrimitiveCodec.WriteUInt16 (buffer, offset, Exclusive[i]);
            }
        } // exclusive
        return offset;
    }
    public static ButtonV1Chunk FromBytes (byte [] data) {
        return FromBytesAt (data, 0);
    }
    public static ButtonV1Chunk FromBytesAt (byte [] data, int offset) {
        var r = new ButtonV1Chunk ();
        r.Deserialize (data, offset);
        return r;
    }
    /// <summary>
    /// Reads in Serialize's order into the existing arrays. Slots past the count keep their earlier
    /// values, which are zeros in a fresh instance. For example, a sync count of 3 consumes 6 bytes
    /// and fills sync[0] to sync[2].
    /// </summary>
    public int Deserialize (byte [] buffer, int offset) {
        offset = EnumCodec.ReadTKeypadButtonType (buffer, offset, out buttonType);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out buttonNumber);
        offset = PrimitiveCodec.ReadUInt16 (buffer, offset, out buttonId);
        offset = PrimitiveCodec.ReadInt32 (buffer, offset, out brightness);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out editable);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out syncLength);
        { // sync
            for (int i = 0;
                (((i < SyncLength) 
                && (i < 32)));
                ++i) {
                offset = PrimitiveCodec.ReadUInt16 (buffer, offset, out sync[i]);
            }
        } // sync
        // This offset already includes the variable sync list, so the exclusive count can only be
        // found after the sync loop has run.
        offset = PrimitiveCodec.ReadByte (buffer, offset, out exclusiveLength);
        { // exclusive
            for (int i = 0;
                (((i < ExclusiveLength) 
                && (i < 32)));
                ++i) {
                offset = PrimitiveCodec.ReadUInt16 (buffer, offset, out exclusive[i]);
            }
        } // exclusive
        return offset;
    }
    /// <summary>
    /// The fixed part is 1 + 2 + 4 + 1 + 1 + 1 = 10 bytes plus the type's size, and each list adds
    /// 2 bytes per entry up to 32. Counts of 3 and 40 add 6 and 64 bytes, giving 80 plus the type
    /// size.
    /// </summary>
    public int SerialLength () {
        int sizeNeeded = 0;
        sizeNeeded += EnumCodec.GetTKeypadButtonTypeSize (ButtonType);
        sizeNeeded += 1; // btnNum
        sizeNeeded += 2; // btnId
        sizeNeeded += 4; // brightness
        sizeNeeded += 1; // editable
        sizeNeeded += 1; // sync_length
        // checked makes an int overflow throw OverflowException instead of wrapping; with the cap,
        // each list adds at most 64 bytes.
        checked {
            sizeNeeded +=
            ((int)System.Math.Min ((int)SyncLength, 32)) * 2; // sync
        }
        sizeNeeded += 1; // exclusive_length
        checked {
            sizeNeeded +=
            ((int)System.Math.Min ((int)ExclusiveLength, 32)) * 2; // exclusive
        }
        return sizeNeeded;
    }
    public override string ToString () {
        string s = "{";
        s += "type: ";
        s += ButtonType;
        s += ", ";
        s += "btnNum: ";
        s += "0x" + ButtonNumber.ToString ("x2");
        s += ", ";
        s += "btnId: ";
        s += "0x" + ButtonId.ToString ("x4");
        s += ", ";
        s += "brightness: ";
        s += Brightness;
        s += ", ";
        s += "editable: ";
        s += "0x" + Editable.ToString ("x2");
        s += ", ";
        s += "sync_length: ";
        s += "0x" + SyncLength.ToString ("x2");
        s += ", ";
        s += "sync: ";
        {
            string l = "[";
            // Uses the same min(count, 32) rule as the codecs, so the dump shows exactly the
            // entries that would be written.
            for (int i = 0; i < SyncLength && i < MaxSyncLength; ++i) {
                s += l;
                s += "0x" + Sync [i].ToString ("x4");
                l = ", ";
            }
            s += "]";
        }
        s += ", ";
        s += "exclusive_length: ";
        s += "0x" + ExclusiveLength.ToString ("x2");
        s += ", ";
        s += "exclusive: ";
        {
            string l = "[";
            for (int i = 0; i < ExclusiveLength && i < MaxExclusiveLength; ++i) {
                s += l;
                s += "0x" + Exclusive [i].ToString ("x4");
                l = ", ";
            }
            s += "]";
        }
        s += "}\n";
        return s;
    }
    // Aliases of the button's fields: each gets and sets the field it returns.
    public EnumCodec.TKeypadButtonType ButtonPress { get { return buttonType; } set { buttonType = value; } }
    /// <summary>
    /// LightState shares buttonNumber with ButtonNumber. ButtonPress, iCapSenseMap, buttonHoldTime,
    /// arryLightState and arryMqLightState share the type, id, brightness and the two list arrays;
    /// Editable and both counts have no alias.
    /// </summary>
    public byte LightState { get { return buttonNumber; } set { buttonNumber = value; } }
    public ushort iCapSenseMap { get { return buttonId; } set { buttonId = value; } }
    public int buttonHoldTime { get { return brightness; } set { brightness = value; } }
    public ushort[] arryLightState { get { return sync; } set { sync = value; } }
    public ushort[] arryMqLightState { get { return exclusive; } set { exclusive = value; } }
}
