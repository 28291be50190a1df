/// <summary>
/// Wraps a DualLookup and passes serialization on to it unchanged. The offsets flow from the caller
/// through the payload's WriteTo and ReadFrom and back again, and the length is the payload's
/// GetSize.
/// </summary>
public class NestedRecordOne : IMatrixSerializer {

	private DualLookup payload;
	public DualLookup Payload {
		get { 
			return payload;
		}
		set { 
			payload = value;
		}
	}

	public NestedRecordOne () { 
		Payload = new DualLookup ();
	}

	public NestedRecordOne (DualLookup value){ 
		payload = value;
	}

	public byte[] ToBytes(){
		byte[] ret = new byte[MatrixLength()];
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		// This returns the offset that WriteTo hands back, so a caller can write its next field
		// straight after this record.
		offset =  Payload.WriteTo (buffer, offset);
		return offset;
	}
	public static NestedRecordOne FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static NestedRecordOne FromBytesAt(byte[] data, int offset){ 
		NestedRecordOne obj = new NestedRecordOne ();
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
		ret += StringLookup.GetString(92172);
		ret += Payload.ToString();
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
