/// <summary>
/// Pairs a uint with a byte and serializes them as five bytes in a row. WriteMatrix writes the uint
/// and then the byte through BigEndianCodec. ReadMatrix reads them back in the same order straight
/// into the backing fields, and MatrixLength reports 4 + 1.
/// </summary>
public class UIntByteCompound : IMatrixSerializer {

	private uint intValue;
	private byte byteValue;
	public uint IntValue {
		get { 
			return intValue;
		}
		set { 
			intValue = value;
		}
	}
	public byte ByteValue {
		get { 
			return byteValue;
		}
		set { 
			byteValue = value;
		}
	}

	public UIntByteCompound () { 
	}

	public UIntByteCompound (uint intPart, byte bytePart){ 
		intValue = intPart;
		byteValue = bytePart;
	}

	public byte[] ToBytes(){
		byte[] ret = new byte[MatrixLength()];
		WriteMatrix (ret,0);
		return ret;
	}

	public int WriteMatrix(byte[] buffer, int offset){
		offset =  BigEndianCodec.WriteUInt32 (buffer, offset, IntValue);
		offset =  BigEndianCodec.WriteByte (buffer, offset, ByteValue);
		return offset;
	}
	public static UIntByteCompound FromBytes(byte[] data){
		return FromBytesAt(data,0);
	}
	public static UIntByteCompound FromBytesAt(byte[] data, int offset){ 
		UIntByteCompound obj = new UIntByteCompound ();
		obj.ReadMatrix (data, offset);
		return obj;
	}

	public int ReadMatrix(byte[] buffer, int offset){
		// The read order must match WriteMatrix. If it were swapped, the byte would be read from
		// inside the uint's four bytes.
		offset =  BigEndianCodec.ReadUInt32 (buffer, offset, out intValue);
		offset =  BigEndianCodec.ReadByte (buffer, offset, out byteValue);
		return offset;
	}

	public int MatrixLength(){
		int ret = 0;
		// Example: written at offset 10, the uint fills bytes 10 to 13, the byte sits at 14, and
		// WriteMatrix returns 15.
		ret += 4;
		ret += 1;
		return ret;
	}


	public override string ToString(){
		string ret =StringLookup.GetString(23614);
		ret += StringLookup.GetString(91712);
		ret += StringLookup.GetString(23326) + IntValue.ToString(StringLookup.GetString(23549));
		ret += StringLookup.GetString(23589);
		ret += StringLookup.GetString(91697);
		// The uint and the byte are formatted with different format strings, both fetched from
		// StringLookup.
		ret += StringLookup.GetString(23326) + ByteValue.ToString(StringLookup.GetString(23495));
		ret += StringLookup.GetString(24020); 
		return ret;
	}
}
