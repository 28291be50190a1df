/// <summary>
/// Holds one version 1 faceplate record in a fixed 33-byte layout: a 20-byte name, a one-byte
/// button count, four two-byte group entries and four one-byte flags. Serialize and Deserialize
/// walk the fields in that order, and each codec call returns the offset after its field.
/// SerialLength adds the same sizes, so ToBytes allocates exactly what Serialize writes. There is
/// no enum field, so the size never depends on the values held. FaceplateStorageRecord builds this
/// class when the header selects the version 1 faceplate chunk, and exposes it through its
/// fileStorage and writePayload views.
/// </summary>
public class FaceplateV1Chunk : ICursorCodec {
public const uint NameLength = 20;
public const uint MasterGroupSize = 4;
/// file: ket_structs.h v60
/// uint8_t name[kFactoryKeypadNameLengthWithTerminator]; = 20
private byte[] name;
/// file: ket_structs.h v60
/// uint8_t numOfBtns;
private byte buttonCount;
/// file: ket_structs.h v60
/// keypad_button_id_t masterGroup[kFPMasterGroupMaxSize]; = 4
private ushort[] masterGroup;
/// file: ket_structs.h v60
/// uint8_t useTriggerBrightness;
private byte useTriggerBrightness;
/// file: ket_structs.h v60
/// uint8_t allowPowerDown;
private byte allowPowerDown;
/// file: ket_structs.h v60
/// uint8_t allowLock;
private byte allowLock;
/// file: ket_structs.h v67
/// uint8_t allPower;
private byte allPower;
    public byte[] Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }
    public byte ButtonCount {
        get {
            return buttonCount;
        }
        set {
            buttonCount = value;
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
    public byte UseTriggerBrightness {
        get {
            return useTriggerBrightness;
        }
        set {
            useTriggerBrightness = value;
        }
    }
    public byte AllowPowerDown {
        get {
            return allowPowerDown;
        }
        set {
            allowPowerDown = value;
        }
    }
    public byte AllowLock {
        get {
            return allowLock;
        }
        set {
            allowLock = value;
        }
    }
    public byte AllPower {
        get {
            return allPower;
        }
        set {
            allPower = value;
        }
    }
    /// <summary>
    /// Allocates exactly the 20 name bytes and 4 group entries that the codecs and ToString index.
    /// </summary>
    public FaceplateV1Chunk() {
        name = new byte[20];
        masterGroup = new ushort[4];
    }
    /// <summary>
    /// Arrays are kept by reference without a length check. Arrays shorter than 20 and 4 make
    /// Serialize and ToString throw IndexOutOfRangeException, and later edits through the caller's
    /// array show up here.
    /// </summary>
    public FaceplateV1Chunk(
        byte[] nameValue, 
        byte buttonCountValue, 
        ushort[] masterGroupValue, 
        byte useTriggerBrightnessValue, 
        byte allowPowerDownValue, 
        byte allowLockValue, 
        byte allPowerValue
        ) {
        name = nameValue;
        buttonCount = buttonCountValue;
        masterGroup = masterGroupValue;
        useTriggerBrightness = useTriggerBrightnessValue;
        allowPowerDown = allowPowerDownValue;
        allowLock = allowLockValue;
        allPower = allPowerValue;
    }
    /// file: ket_structs.h v60
    /// struct TFPFactorySettings {
    /// uint8_t name[kFactoryKeypadNameLengthWithTerminator]; = 20
    /// uint8_t numOfBtns;
    /// keypad_button_id_t masterGroup[kFPMasterGroupMaxSize]; = 4
    /// uint8_t useTriggerBrightness;
    /// uint8_t allowPowerDown;
    /// uint8_t allowLock;
    /// uint8_t allPower;
    /// } 
    public byte [] ToBytes () {
        byte [] b = new byte [SerialLength ()];
        Serialize (b, 0);
        return b;
    }
    /// <summary>
    /// Uses the fields directly; the properties return the same values. The buffer needs 33 bytes
    /// free from offset, so starting at offset 10 the method returns 43.
    /// </summary>
    public int Serialize (byte [] buffer, int offset) {
        { // name
            int c = 20;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.WriteByte (buffer, offset, name[i]);
            }
        } // name
        offset = PrimitiveCodec.WriteByte (buffer, offset, buttonCount);
        { // masterGroup
            int c = 4;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.WriteUInt16 (buffer, offset, masterGroup[i]);
            }
        } // masterGroup
        offset = PrimitiveCodec.WriteByte (buffer, offset, useTriggerBrightness);
        offset = PrimitiveCodec.WriteByte (buffer, offset, allowPowerDown);
        offset = PrimitiveCodec.WriteByte (buffer, offset, allowLock);
        offset = PrimitiveCodec.WriteByte (buffer, offset, allPower);
        return offset;
    }
    public static FaceplateV1Chunk FromBytes (byte [] data) {
        return FromBytesAt (data, 0);
    }
    public static FaceplateV1Chunk FromBytesAt (byte [] data, int offset) {
        var r = new FaceplateV1Chunk ();
        r.Deserialize (data, offset);
        return r;
    }
    /// <summary>
    /// Overwrites the existing arrays in place and reads the four flags last, mirroring Serialize,
    /// and returns offset + 33.
    /// </summary>
    public int Deserialize (byte [] buffer, int offset) {
        { // name
            int c = 20;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.ReadByte (buffer, offset, out name[i]);
            }
        } // name
        offset = PrimitiveCodec.ReadByte (buffer, offset, out buttonCount);
        { // masterGroup
            int c = 4;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.ReadUInt16 (buffer, offset, out masterGroup[i]);
            }
        } // masterGroup
        offset = PrimitiveCodec.ReadByte (buffer, offset, out useTriggerBrightness);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out allowPowerDown);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out allowLock);
        offset = PrimitiveCodec.ReadByte (buffer, offset, out allPower);
        return offset;
    }
    /// <summary>
    /// 20 × 1 + 1 + 4 × 2 + 4 × 1 = 33 bytes, whatever the field values.
    /// </summary>
    public int SerialLength () {
        int sizeNeeded = 0;
        {
            uint len = 20;
            sizeNeeded += (int)len * 1;
        }
        sizeNeeded += 1; // numOfBtns
        {
            uint len = 4;
            sizeNeeded += (int)len * 2;
        }
        sizeNeeded += 1; // useTriggerBrightness
        sizeNeeded += 1; // allowPowerDown
        sizeNeeded += 1; // allowLock
        sizeNeeded += 1; // allPower
        return sizeNeeded;
    }
    /// <summary>
    /// Name bytes print as two-digit hex and group entries as four-digit hex, each flag as one hex
    /// byte, and the dump ends with a newline.
    /// </summary>
    public override string ToString () {
        string s = "{";
        s += "name: ";
        {
            string l = "[";
            for (int i = 0; i < 20; ++i) {
                s += l;
                s += "0x" + name [i].ToString ("x2");
                l = ", ";
            }
            s += "]";
        }
        s += ", ";
        s += "numOfBtns: ";
        s += "0x" + buttonCount.ToString ("x2");
        s += ", ";
        s += "masterGroup: ";
        {
            string l = "[";
            for (int i = 0; i < 4; ++i) {
                s += l;
                s += "0x" + masterGroup [i].ToString ("x4");
                l = ", ";
            }
            s += "]";
        }
        s += ", ";
        s += "useTriggerBrightness: ";
        s += "0x" + useTriggerBrightness.ToString ("x2");
        s += ", ";
        s += "allowPowerDown: ";
        s += "0x" + allowPowerDown.ToString ("x2");
        s += ", ";
        s += "allowLock: ";
        s += "0x" + allowLock.ToString ("x2");
        s += ", ";
        s += "allPower: ";
        s += "0x" + allPower.ToString ("x2");
        s += "}\n";
        return s;
    }
    // Aliases of the faceplate's name, button count, master groups and four option bytes.
    public byte[] fileName { get { return name; } set { name = value; } }
    /// <summary>
    /// kind and interfaceVersion share buttonCount with ButtonCount, and version and
    /// firmwareVersion share MasterGroup.
    /// </summary>
    public byte kind { get { return buttonCount; } set { buttonCount = value; } }
    public ushort[] version { get { return masterGroup; } set { masterGroup = value; } }
    /// <summary>
    /// Each flag has two aliases. allowList and writeClearFlags map to UseTriggerBrightness,
    /// allowArl and writeDataFlags to AllowPowerDown, allowIr and writeEventFlags to AllowLock, and
    /// allowData and writeSignatureFlags to AllPower.
    /// </summary>
    public byte allowList { get { return useTriggerBrightness; } set { useTriggerBrightness = value; } }
    public byte allowArl { get { return allowPowerDown; } set { allowPowerDown = value; } }
    public byte allowIr { get { return allowLock; } set { allowLock = value; } }
    public byte allowData { get { return allPower; } set { allPower = value; } }
    // Aliases of the same fields, as a written faceplate's.
    public byte[] projectName { get { return name; } set { name = value; } }
    public byte interfaceVersion { get { return buttonCount; } set { buttonCount = value; } }
    public ushort[] firmwareVersion { get { return masterGroup; } set { masterGroup = value; } }
    public byte writeClearFlags { get { return useTriggerBrightness; } set { useTriggerBrightness = value; } }
    public byte writeDataFlags { get { return allowPowerDown; } set { allowPowerDown = value; } }
    public byte writeEventFlags { get { return allowLock; } set { allowLock = value; } }
    public byte writeSignatureFlags { get { return allPower; } set { allPower = value; } }
}
