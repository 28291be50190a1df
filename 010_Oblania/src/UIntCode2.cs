/// <summary>
/// Holds one uint and serializes it as four bytes through BigEndianCodec. It writes or reads at a
/// given offset and returns the next offset, and ToBytes and FromBytes work at offset 0.
/// </summary>
public class UIntCode2 : IMatrixSerializer {

	private uint rawValue;
	public uint Value {
		get { 
			return rawValue;
		}
		set { 
			rawValue = value;
		}
	}

	public UIntCode2 () { 
	}

	public UIntCode2 (uint value){ 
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
	public static UIntCode2 FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static UIntCode2 FromBytesAt(byte[] data, int offset){ 
		UIntCode2 obj = new UIntCode2 ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		// This writes straight into the backing field through out, so anything added to the Value
		// setter would be skipped on reads.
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
		ret += StringLookup.GetString(91749);
		ret += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
