/// <summary>
/// Wraps one uint as a four-byte serializable value. WriteMatrix and ReadMatrix use BigEndianCodec
/// at a given offset and return the offset after the value, and ToBytes and FromBytes work on a
/// whole array from offset 0.
/// </summary>
public class UIntValue3 : IMatrixSerializer {

	private uint rawValue;
	public uint Value {
		get { 
			return rawValue;
		}
		set { 
			rawValue = value;
		}
	}

	public UIntValue3 () { 
	}

	public UIntValue3 (uint value){ 
		rawValue = value;
	}

	public byte[] ToBytes(){
		byte[] ret = new byte[MatrixLength()];
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.WriteUInt32 (buffer, offset, Value);
		return offset;
	}
	public static UIntValue3 FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	/// <summary>
	/// This needs four readable bytes from the offset on. The object it returns does not report
	/// where those bytes end.
	/// </summary>
	public static UIntValue3 FromBytesAt(byte[] data, int offset){ 
		UIntValue3 obj = new UIntValue3 ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.ReadUInt32 (buffer, offset, out rawValue);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		ret += 4;
		return ret;
	}


	public override string ToString(){
		string ret =StringLookup.GetString(23614);
		ret += StringLookup.GetString(91762);
		ret += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
