/// <summary>
/// Wraps one byte so it can be serialized: WriteMatrix and ReadMatrix pass it through
/// BigEndianCodec at an offset the caller gives and return the offset after it. ToBytes and
/// FromBytes do the same at offset 0, and MatrixLength reports a fixed size of one byte.
/// </summary>
public class ByteValue10 : IMatrixSerializer {

	private byte rawValue;
	public byte Value {
		get { 
			return rawValue;
		}
		set { 
			rawValue = value;
		}
	}

	public ByteValue10 () { 
	}

	public ByteValue10 (byte value){ 
		rawValue = value;
	}

	public byte[] ToBytes(){
		// The buffer is sized by MatrixLength, so it holds exactly the one byte that is written at
		// offset 0.
		byte[] ret = new byte[MatrixLength()];
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.WriteByte (buffer, offset, Value);
		return offset;
	}
	public static ByteValue10 FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static ByteValue10 FromBytesAt(byte[] data, int offset){ 
		ByteValue10 obj = new ByteValue10 ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.ReadByte (buffer, offset, out rawValue);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		ret += 1; //Size of Value
		return ret;
	}


	public override string ToString(){
		string ret =StringLookup.GetString(23614);
		ret += StringLookup.GetString(17971);
		ret += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
