/// <summary>
/// Wraps one ushort as a fixed two-byte serializable value. It is written and read through
/// BigEndianCodec at a given offset, and the offset after the value is returned so callers can
/// chain fields.
/// </summary>
public class UShortValue3 : IMatrixSerializer {

	private ushort rawValue;
	public ushort Value {
		get { 
			return rawValue;
		}
		set { 
			rawValue = value;
		}
	}

	public UShortValue3 () { 
	}

	public UShortValue3 (ushort value){ 
		rawValue = value;
	}

	public byte[] ToBytes(){
		byte[] ret = new byte[MatrixLength()];
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.WriteUInt16 (buffer, offset, Value);
		return offset;
	}
	public static UShortValue3 FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static UShortValue3 FromBytesAt(byte[] data, int offset){ 
		// The new instance starts at 0, and ReadMatrix then overwrites it with the two bytes found
		// at the offset.
		UShortValue3 obj = new UShortValue3 ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.ReadUInt16 (buffer, offset, out rawValue);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		ret += 2; //Size of Value
		return ret;
	}


	public override string ToString(){
		string ret =StringLookup.GetString(23614);
		ret += StringLookup.GetString(17185);
		ret += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
