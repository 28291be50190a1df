/// <summary>
/// Wraps a RangeRecord and passes writing, reading and sizing on to it, so this record's bytes are
/// exactly the payload's bytes. ToString puts looked-up strings around the payload's text.
/// </summary>
public class NestedRecordFour : IMatrixSerializer {

	private RangeRecord payload;
	public RangeRecord Payload {
		get { 
			return payload;
		}
		set { 
			payload = value;
		}
	}

	public NestedRecordFour () { 
		Payload = new RangeRecord ();
	}

	public NestedRecordFour (RangeRecord value){ 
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
	public static NestedRecordFour FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static NestedRecordFour FromBytesAt(byte[] data, int offset){ 
		NestedRecordFour obj = new NestedRecordFour ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		offset =  Payload.ReadFrom (buffer, offset);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		// The size comes wholly from the payload, so ToBytes allocates exactly the space that
		// Payload.WriteTo fills, starting at offset 0.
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
