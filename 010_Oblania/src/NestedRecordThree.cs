/// <summary>
/// Wraps a ShortByteRecord and passes serialization on to it: WriteTo and ReadFrom move the offset
/// along, and GetSize sets how large ToBytes makes its buffer. ToString puts looked-up strings
/// around the payload's text.
/// </summary>
public class NestedRecordThree : IMatrixSerializer {

	private ShortByteRecord payload;
	public ShortByteRecord Payload {
		get { 
			return payload;
		}
		set { 
			payload = value;
		}
	}

	public NestedRecordThree () { 
		// The default constructor creates a payload, so FromBytesAt has an object to read into.
		// The other constructor keeps whatever reference it is given.
		Payload = new ShortByteRecord ();
	}

	public NestedRecordThree (ShortByteRecord value){ 
		payload = value;
	}

	public byte[] ToBytes(){
		byte[] ret = new byte[MatrixLength()];
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		offset =  Payload.WriteTo (buffer, offset);
		return offset;
	}
	public static NestedRecordThree FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static NestedRecordThree FromBytesAt(byte[] data, int offset){ 
		NestedRecordThree obj = new NestedRecordThree ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		offset =  Payload.ReadFrom (buffer, offset);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		ret += Payload.GetSize ();
		return ret;
	}


	public override string ToString(){
		string ret =StringLookup.GetString(23614);
		ret += StringLookup.GetString(31500);
		ret += Payload.ToString();
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
