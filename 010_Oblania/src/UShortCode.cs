/// <summary>
/// Wraps one ushort as a two-byte serializable value. It writes and reads through BigEndianCodec at
/// a given offset and returns the offset after the value, and MatrixLength reports the fixed size
/// of 2.
/// </summary>
public class UShortCode : IMatrixSerializer {

	private ushort rawValue;
	public ushort Value {
		get { 
			return rawValue;
		}
		set { 
			rawValue = value;
		}
	}

	public UShortCode () { 
	}

	public UShortCode (ushort value){ 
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
	public static UShortCode FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static UShortCode FromBytesAt(byte[] data, int offset){ 
		UShortCode obj = new UShortCode ();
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
		ret += StringLookup.GetString(91541);
		// The format string for Value is also fetched from StringLookup, so how the number looks
		// depends on that table.
		ret += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
