/// <summary>
/// Holds one faceplate record in a fixed layout: a 20-byte name field, a one-byte button count,
/// four two-byte group entries and an options value whose size EnumCodec decides. Serialize and
/// Deserialize walk these fields in that order, threading the offset through. SerialLength adds 20
/// + 1 + 8 = 29 bytes to the options size, so ToBytes sizes its buffer from the same field list
/// Serialize writes. FaceplateStorageRecord creates this class when a record's header selects the
/// faceplate chunk.
/// </summary>
public class FaceplateChunk : ICursorCodec {
public const uint NameLength = 20;
public const uint GroupCount = 4;
/// file: ket_structs.h v60
/// uint8_t name[kFaceplateNameLengthWithTerminator]; = 20
private byte[] name;
/// file: ket_structs.h v60
/// uint8_t numOfBtns;
private byte buttonCount;
/// file: ket_structs.h v60
/// keypad_button_id_t masterGroup[kFPMasterGroupMaxSize]; = 4
private ushort[] masterGroup;
/// file: ket_structs.h v60
/// TFaceplateOptions options; = TFaceplateOptions (def)
private EnumCodec.TFaceplateOptions options;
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
    public EnumCodec.TFaceplateOptions Options {
        get {
            return options;
        }
        set {
            options = value;
        }
    }
    /// <summary>
    /// Sizes both arrays to the counts the codecs and ToString index, 20 and 4.
    /// </summary>
    public FaceplateChunk() {
        name = new byte[20];
        masterGroup = new ushort[4];
    }
    /// <summary>
    /// Arrays are stored by reference and unchecked. nameValue needs at least 20 bytes and
    /// masterGroupValue at least 4 entries, or Serialize and ToString throw
    /// IndexOutOfRangeException.
    /// </summary>
    public FaceplateChunk(
        byte[] nameValue, 
        byte buttonCountValue, 
        ushort[] masterGroupValue, 
        EnumCodec.TFaceplateOptions optionsValue
        ) {
        name = nameValue;
        buttonCount = buttonCountValue;
        masterGroup = masterGroupValue;
        options = optionsValue;
    }
    /// file: ket_structs.h v60
    /// struct {
    /// uint8_t name[kFaceplateNameLengthWithTerminator]; = 20
    /// uint8_t numOfBtns;
    /// keypad_button_id_t masterGroup[kFPMasterGroupMaxSize]; = 4
    /// TFaceplateOptions options; = TFaceplateOptions (def)
    /// } 
    public byte [] ToBytes () {
        byte [] b = new byte [SerialLength ()];
        Serialize (b, 0);
        return b;
    }
    public int Serialize (byte [] buffer, int offset) {
        { // name
            // All 20 name bytes are written however much of the name is in use, with unused bytes
            // going out as stored.
            int c = 20;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.WriteByte (buffer, offset, Name[i]);
            }
        } // name
        offset = PrimitiveCodec.WriteByte (buffer, offset, ButtonCount);
        { // masterGroup
            int c = 4;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.WriteUInt16 (buffer, offset, MasterGroup[i]);
            }
        } // masterGroup
        offset = EnumCodec.WriteFaceplateOptions (buffer, offset, Options);
        return offset;
    }
    public static FaceplateChunk FromBytes (byte [] data) {
        return FromBytesAt (data, 0);
    }
    public static FaceplateChunk FromBytesAt (byte [] data, int offset) {
        var r = new FaceplateChunk ();
        r.Deserialize (data, offset);
        return r;
    }
    /// <summary>
    /// Fills the existing name and masterGroup arrays in place and reads options last. Returns the
    /// offset past the options value.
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
        offset = EnumCodec.ReadFaceplateOptions (buffer, offset, out options);
        return offset;
    }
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
        // Reads the options field directly rather than through Options; both give the same value.
        sizeNeeded += EnumCodec.FaceplateOptionsSize (options); // options
        return sizeNeeded;
    }
    /// <summary>
    /// The name prints as 20 raw hex bytes, not as text.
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
        s += "options: ";
        s += options.ToString ();
        s += "}\n";
        return s;
    }
    // Aliases of the faceplate's name, button count, master groups and options.
    public byte[] mqttTopic { get { return name; } set { name = value; } }
    /// <summary>
    /// Each alias reads and writes the field behind a primary property. mqttTopic and projectName
    /// share Name, kind and interfaceVersion share ButtonCount, version and firmwareVersion share
    /// MasterGroup, and faceplateOptions and readOptionFlags share Options.
    /// </summary>
    public byte kind { get { return buttonCount; } set { buttonCount = value; } }
    public ushort[] version { get { return masterGroup; } set { masterGroup = value; } }
    public EnumCodec.TFaceplateOptions faceplateOptions { get { return options; } set { options = value; } }
    // Aliases of the same fields, as a read faceplate's.
    public byte[] projectName { get { return name; } set { name = value; } }
    public byte interfaceVersion { get { return buttonCount; } set { buttonCount = value; } }
    public ushort[] firmwareVersion { get { return masterGroup; } set { masterGroup = value; } }
    public EnumCodec.TFaceplateOptions readOptionFlags { get { return options; } set { options = value; } }
}
