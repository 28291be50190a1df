/// <summary>
/// Wraps a ChannelBlock3 and sends every serialization call to it: WriteTo for writing, ReadFrom
/// for reading, GetSize for the length. ToString puts looked-up strings around the payload's own
/// text.
/// </summary>
public class NestedRecordNine : IMatrixSerializer {

	private ChannelBlock3 payload;
	public ChannelBlock3 Payload {
		get { 
			return payload;
		}
		set { 
			payload = value;
		}
	}

	public NestedRecordNine () { 
		Payload = new ChannelBlock3 ();
	}

	/// <summary>
	/// The value is stored as it is. A null here makes every later call that dereferences Payload
	/// throw a NullReferenceException.
	/// </summary>
	public NestedRecordNine (ChannelBlock3 value){ 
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
	public static NestedRecordNine FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static NestedRecordNine FromBytesAt(byte[] data, int offset){ 
		NestedRecordNine obj = new NestedRecordNine ();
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
		ret += StringLookup.GetString(91729);
		ret += Payload.ToString();
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
