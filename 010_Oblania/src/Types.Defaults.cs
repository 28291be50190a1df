/*
 * Defines small payload types that share one codec pattern. ToBytes sizes a buffer from
 * SerialLength and fills it with Serialize; Parse and ParseAt create a default instance and call
 * Deserialize on it. Serialize and Deserialize take a start offset and return the offset just past
 * what they handled, so payloads can be chained in one buffer. Defaults holds only a timeout
 * constant.
 */
using System;

public class Defaults {
    public const int DefaultTimeout = 60;
	public Defaults() {
	}
}
/// <summary>
/// Encodes to zero bytes: Serialize and Deserialize return the offset unchanged, so ToBytes yields
/// an empty array. Reserved lives only in memory and takes no part in the encoding.
/// </summary>
public class EmptyPayload5 : IGroupCodec {
	private int reserved;

	public int Reserved {
		get { return reserved; }
		set { reserved = value; }
	}

	public EmptyPayload5() {
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[SerialLength()];
		Serialize(bytes, 0);
		return bytes;
	}

	public int Serialize(byte[] bytes, int offset) {
		return offset;
	}

	public static EmptyPayload5 Parse(byte[] bytes) {
		return ParseAt(bytes, 0);
	}

	public static EmptyPayload5 ParseAt(byte[] bytes, int offset) {
		EmptyPayload5 instance = new EmptyPayload5();
		instance.Deserialize(bytes, offset);
		return instance;
	}

	public int Deserialize(byte[] bytes, int offset) {
		return offset;
	}

	//get_size
	public int SerialLength() {
		int size = 0;
		return size;
	}

	public override string ToString() {
        string s = "{";
            s += "}\n";
        return s;
    }
}
/// <summary>
/// Encodes only the channel byte, so SerialLength is always 1; for channel 3, ToBytes yields a
/// one-element array holding 3.
/// </summary>
public class ChannelSelect : IGroupCodec {
    private byte channel;

    public byte Channel {
        get { return this.channel; }
        set { this.channel = value; }
    }

	public ChannelSelect() {
	}

	public ChannelSelect(byte channel) {
		this.channel = channel;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[SerialLength()];
		Serialize(bytes, 0);
		return bytes;
	}

	public int Serialize(byte[] bytes, int offset) {
		offset = PrimitiveCodec.WriteByte(bytes, offset, Channel);
		return offset;
	}

	public static ChannelSelect Parse(byte[] bytes) {
		return ParseAt(bytes, 0);
	}

	public static ChannelSelect ParseAt(byte[] bytes, int offset) {
		ChannelSelect instance = new ChannelSelect();
		instance.Deserialize(bytes, offset);
		return instance;
	}

	public int Deserialize(byte[] bytes, int offset) {
		offset = PrimitiveCodec.ReadByte(bytes, offset, out channel);
		return offset;
	}

	//get_size
	public int SerialLength() {
		int size = 0;
	    size += 1;
		return size;
	}

	public override string ToString() {
        string s = "{";
            s += "channel: ";
            s += "0x" + this.Channel.ToString("x2");
                s += "}\n";
            return s;
    }
}
public class NetworkMessage : IGroupCodec {
    private NetworkParameters networkParams;

	public NetworkParameters Params {
		get { return this.networkParams; }
		set { this.networkParams = value; }
	}

	/// <summary>
	/// Creates a NetworkParameters object so that Deserialize has one to fill. With the other
	/// constructor, Params must be non-null before Serialize, Deserialize or SerialLength is
	/// called.
	/// </summary>
	public NetworkMessage() {
		this.networkParams = new NetworkParameters();
	}

	public NetworkMessage(NetworkParameters networkParams) {
		this.networkParams = networkParams;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[SerialLength()];
		Serialize(bytes, 0);
		return bytes;
	}

	/// <summary>
	/// Hands the whole job to NetworkParameters, whose SerializeTo, DeserializeFrom and
	/// GetSerializedLength define the layout and size.
	/// </summary>
	public int Serialize(byte[] bytes, int offset) {
		offset = Params.SerializeTo(bytes, offset);
		return offset;
	}

	public static NetworkMessage Parse(byte[] bytes) {
		return ParseAt(bytes, 0);
	}

	public static NetworkMessage ParseAt(byte[] bytes, int offset) {
		NetworkMessage instance = new NetworkMessage();
		instance.Deserialize(bytes, offset);
		return instance;
	}

	/// <summary>
	/// Reads into the existing Params object rather than replacing it, so this call modifies a
	/// NetworkParameters passed to the constructor.
	/// </summary>
	public int Deserialize(byte[] bytes, int offset) {
		offset = Params.DeserializeFrom(bytes, offset);
		return offset;
	}

	//get_size
	public int SerialLength() {
		int size = 0;
	    size += Params.GetSerializedLength();
		return size;
	}

	public override string ToString() {
        string s = "{";
            s += "networkParams: ";
            s += this.Params.ToString();
                s += "}\n";
            return s;
    }
}
public class ActionMessage : IGroupCodec {
    private EnumCodec.PAMode paMode;

    public EnumCodec.PAMode Action {
        get { return this.paMode; }
        set { this.paMode = value; }
    }

	public ActionMessage() {
	}

	public ActionMessage(EnumCodec.PAMode action) {
		this.paMode = action;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[SerialLength()];
		Serialize(bytes, 0);
		return bytes;
	}

	public int Serialize(byte[] bytes, int offset) {
		offset = EnumCodec.WritePAMode(bytes, offset, Action);
		return offset;
	}

	public static ActionMessage Parse(byte[] bytes) {
		return ParseAt(bytes, 0);
	}

	public static ActionMessage ParseAt(byte[] bytes, int offset) {
		ActionMessage instance = new ActionMessage();
		instance.Deserialize(bytes, offset);
		return instance;
	}

	public int Deserialize(byte[] bytes, int offset) {
		offset = EnumCodec.ReadPAMode(bytes, offset, out paMode);
		return offset;
	}

	//get_size
	public int SerialLength() {
		// EnumCodec gives the size for the current Action value, so the encoded length is decided
		// there.
		int size = 0;
	    size += EnumCodec.GetPAModeSize(Action);
		return size;
	}

	public override string ToString() {
        string s = "{";
            s += "action: ";
            s += this.Action.ToString();
                s += "}\n";
            return s;
    }
}
