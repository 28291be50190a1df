/// <summary>
/// Holds exactly 16 AddressEntry records and encodes them back to back with no count or header, so
/// the encoded size is the sum of the entries' own sizes. The default constructor creates all 16
/// entries so that ReadFrom can decode into them in place. Every method walks indices 0 to 15
/// whatever the array's length.
/// </summary>
public class RecordSet {
    public const uint EntryCount = 16u;
    private AddressEntry[] entries;
    public AddressEntry[] Entries {
        get { return this.entries; }
        set {
            entries = value;
        }
    }
    public RecordSet() {
        this.entries = new AddressEntry[16];
        for (int i = 0; i < Entries.Length; i++) {
            Entries[i] = new AddressEntry();
        }
    }
    /// <summary>
    /// Keeps the caller's array, which must hold at least 16 non-null entries, or each codec method
    /// fails at the first missing one.
    /// </summary>
    public RecordSet(AddressEntry[] entries) {
        this.entries = entries;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public int WriteTo(byte[] buffer, int offset) {
        for (int i = 0; i < 16; i++) {
            offset = Entries[i].
                   WriteTo(buffer, offset);
        }
        return offset;
    }
    public static RecordSet FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static RecordSet FromBytesAt(byte[] buffer, int offset) {
        RecordSet result = new RecordSet();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// No count is read from the buffer, so the reader must already know the set has exactly 16
    /// entries; each entry is decoded from where the previous one ended.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        for (int i = 0; i < 16; i++) {
            offset = Entries[i].
                   ReadFrom(buffer, offset);
        }
        return offset;
    }
    public int GetSize() {
        int length = 0;
        for (int i = 0; i < 16; i++) {
            length += Entries[i].
                        GetSize();
        }
        return length;
    }
    public override string ToString() {
        string str = "{";
        str += "data: ";
        string prefix = "[";
        for (int i = 0; i < 16; i++) {
            str += prefix;
            str += this.Entries[i].ToString();
            prefix = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
