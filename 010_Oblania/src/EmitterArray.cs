/// <summary>
/// Serializes six VfBank records followed by one flag byte, giving 6 × 40 + 1 = 241 bytes. The
/// default constructor fills the array with fresh banks so FromBytes can read into them in place.
/// The two-argument constructor stores the caller's array as is, and WriteTo, ReadFrom and GetSize
/// then index entries 0 to EmitterCount − 1. That array therefore needs at least six non-null
/// banks.
/// </summary>
public class EmitterArray {
    public const uint EmitterCount = 6;
	private VfBank[] emitters;
	private byte arrayVfCheckingEnabled;

	public VfBank[] Emitters { 
		get { return emitters; }
		set { emitters = value; }
	}
	public byte ArrayVfCheckingEnabled { 
		get { return arrayVfCheckingEnabled; }
		set { arrayVfCheckingEnabled = value; }
	}
	public EmitterArray() {
		emitters = new VfBank[EmitterCount];
		for (int i = 0; i < Emitters.Length; i++) {
			Emitters[i] = new VfBank();
		}
	}
	public EmitterArray(VfBank[] banks, byte checkingEnabled) {
		emitters = banks;
		arrayVfCheckingEnabled = checkingEnabled;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
        for (int x = 0; x < EmitterCount; x++) {
			offset = Emitters[x].WriteTo(buffer, offset);
        }
		offset = PrimitiveCodec.WriteByte(buffer, offset, ArrayVfCheckingEnabled);
		return offset;
	}
	public static EmitterArray FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static EmitterArray FromBytes(byte[] data, int offset) {
		EmitterArray result = new EmitterArray();
		result.ReadFrom(data, offset);
		return result;
	}
	public int ReadFrom(byte[] data, int offset) {
        // Each bank advances the offset by its own size, so the flag byte lands right after the
        // sixth bank, at offset 240 relative to the start.
        for (int x = 0; x < EmitterCount; x++) {
			offset = Emitters[x].ReadFrom(data, offset);
        }
		offset = PrimitiveCodec.ReadByte(data, offset, out arrayVfCheckingEnabled);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
      	for (int x = 0; x < EmitterCount; x++) {
	      ret += Emitters[x].GetSize();
      	}
		ret += 1; // vf_checking_enabled
		return ret;
	}
    public override string ToString() {
        string str = "{";
        str += "emitter_index: ";
        string s2 = "[";
        // The literal 6 mirrors EmitterCount and must change with it.
        for (int i = 0; i < 6; i++) {
          str += s2;
          str += Emitters[i].ToString();
          s2 = ", ";
        }
        str += "]";
        str += ", ";
        str += "vf_checking_enabled: ";
        str += "0x" + ArrayVfCheckingEnabled.ToString("x2");
        str += "}\n";
        return str;
    }
}
