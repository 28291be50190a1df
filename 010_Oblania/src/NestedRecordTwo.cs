/// <summary>
/// Wraps a UShortTriple and passes every serialization call on to it. The offsets and the length
/// all come from the payload, and ToString puts looked-up strings around the payload's own text.
/// </summary>
public class NestedRecordTwo : IMatrixSerializer {

	private UShortTriple payload;
	public UShortTriple Payload {
		get { 
			return payload;
		}
		set { 
			payload = value;
		}
	}

	public NestedRecordTwo () { 
		Payload = new UShortTriple ();
	}

	public NestedRecordTwo (UShortTriple value){ 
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
	public static NestedRecordTwo FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static NestedRecordTwo FromBytesAt(byte[] data, int offset){ 
		NestedRecordTwo obj = new NestedRecordTwo ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		offset =  Payload.ReadFrom (buffer, offset);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		// GetSize is asked again on every call, so the size always matches whatever object Payload
		// holds at that moment.
		ret += Payload.GetSize ();
		return ret;
	}


	public override string ToString(){
		string ret =StringLookup.GetString(23614);
		ret += StringLookup.GetString(22051);
		ret += Payload.ToString();
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
