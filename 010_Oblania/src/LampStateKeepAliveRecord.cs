/// <summary>
/// A lamp state held for a time (ControlSetLampStateKeepAlive): the lamp request (its state block and
/// options, as ControlSetLampState carries them), the keep-alive in milliseconds, the fade time, then the
/// sender's context as a one-byte count of bytes and the bytes.
/// </summary>
public class LampStateKeepAliveRecord : IRecordSerializer {
	private LampStateRequest request = new LampStateRequest();
	private uint keepAliveMs;
	private ushort fadeTime;
	private byte[] context = new byte[0];

	public LampStateRequest Request { get { return request; } set { request = value; } }
	public uint KeepAliveMs { get { return keepAliveMs; } set { keepAliveMs = value; } }
	public ushort FadeTime { get { return fadeTime; } set { fadeTime = value; } }
	public byte[] Context { get { return context; } set { context = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static LampStateKeepAliveRecord FromBytes(byte[] dat) {
		LampStateKeepAliveRecord val = new LampStateKeepAliveRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = request.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, keepAliveMs);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, fadeTime);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)context.Length);
		System.Array.Copy(context, 0, _cgen_dest, _cgen_offset, context.Length);
		return _cgen_offset + context.Length;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		byte count;
		_cgen_offset = request.deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out keepAliveMs);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out fadeTime);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		context = new byte[count];
		System.Array.Copy(_cgen_src, _cgen_offset, context, 0, count);
		return _cgen_offset + count;
	}

	public int serialLength() {
		return request.serialLength() + 4 + 2 + 1 + context.Length;
	}
}
