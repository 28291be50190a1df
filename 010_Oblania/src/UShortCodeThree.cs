/// <summary>
/// Wraps one ushort for two-byte serialization. WriteMatrix and ReadMatrix pass it through
/// BigEndianCodec at the caller's offset and return the next offset, and FromBytes reads from
/// offset 0 into a new instance.
/// </summary>
public class UShortCodeThree : IMatrixSerializer {

	private ushort rawValue;
	public ushort Value {
		get { 
			return rawValue;
		}
		set { 
			rawValue = value;
		}
	}

	public UShortCodeThree () { 
	}

	public UShortCodeThree (ushort value){ 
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
	public static UShortCodeThree FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static UShortCodeThree FromBytesAt(byte[] data, int offset){ 
		UShortCodeThree obj = new UShortCodeThree ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		// The value is read straight into the backing field. The offset returned is the one after
		// the two bytes consumed.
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
		ret += StringLookup.GetString(91757);
		ret += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
