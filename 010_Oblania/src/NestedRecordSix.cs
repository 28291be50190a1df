/// <summary>
/// Wraps a CalibrationRecord2 and passes every serialization call on to it. Both offsets and the
/// length come from the payload, and ToString puts looked-up strings around the payload's text.
/// </summary>
public class NestedRecordSix : IMatrixSerializer {

	private CalibrationRecord2 payload;
	public CalibrationRecord2 Payload {
		get { 
			return payload;
		}
		set { 
			payload = value;
		}
	}

	public NestedRecordSix () { 
		Payload = new CalibrationRecord2 ();
	}

	public NestedRecordSix (CalibrationRecord2 value){ 
		payload = value;
	}

	public byte[] ToBytes(){
		byte[] ret = new byte[MatrixLength()];
		// The offset that WriteMatrix returns is ignored here, because MatrixLength has already
		// sized the buffer to exactly the payload's bytes.
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		offset =  Payload.WriteTo (buffer, offset);
		return offset;
	}
	public static NestedRecordSix FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static NestedRecordSix FromBytesAt(byte[] data, int offset){ 
		NestedRecordSix obj = new NestedRecordSix ();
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
		ret += StringLookup.GetString(91551);
		ret += Payload.ToString();
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
