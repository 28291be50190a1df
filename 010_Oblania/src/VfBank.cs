/// <summary>
/// Groups four VfStatus entries and serializes them back to back, 4 × 10 = 40 bytes, with each
/// entry writing or reading at the offset the previous one returned. The default constructor
/// creates every entry so ReadFrom can fill them in place. An array given to the other constructor
/// or the setter must have at least EntryCount non-null entries, since every loop runs to
/// EntryCount rather than to the array length.
/// </summary>
public class VfBank {
    public const uint EntryCount = 4;
	private VfStatus[] vfEntries;

	public VfStatus[] VfEntries { 
		get { return vfEntries; }
		set { vfEntries = value; }
	}
	public VfBank() {
		vfEntries = new VfStatus[EntryCount];
		for (int i = 0; i < VfEntries.Length; i++) {
			VfEntries[i] = new VfStatus();
		}
	}
	public VfBank(VfStatus[] entries) {
		vfEntries = entries;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
        for (int x = 0; x < EntryCount; x++) {
			offset = VfEntries[x].WriteTo(buffer, offset);
        }
		return offset;
	}
	public static VfBank FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static VfBank FromBytes(byte[] data, int offset) {
		VfBank result = new VfBank();
		result.ReadFrom(data, offset);
		return result;
	}
	public int ReadFrom(byte[] data, int offset) {
        for (int x = 0; x < EntryCount; x++) {
			offset = VfEntries[x].ReadFrom(data, offset);
        }
		return offset;
	}
	public int GetSize() {
		int ret = 0;
      	for (int x = 0; x < EntryCount; x++) {
	      ret += VfEntries[x].GetSize();
      	}
		return ret;
	}
    public override string ToString() {
        string str = "{";
        str += "led_string: ";
        string s2 = "[";
        // The literal 4 mirrors EntryCount and must change with it.
        for (int i = 0; i < 4; i++) {
          str += s2;
          str += VfEntries[i].ToString();
          s2 = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
