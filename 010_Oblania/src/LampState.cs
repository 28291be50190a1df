/*
 * Pairs a lamp state type tag with a payload object and converts the pair to and from bytes. The
 * type field is written first and the payload's own serialization follows it. Reading runs the
 * other way: the decoded type picks which concrete payload class to create before bytes are
 * deserialized into it. GetSize gives the buffer size that ToBytes fills.
 */
using System;
public class LampState {
    private EnumCodec.LampStateType lampStateType;
    private ITokenCodec lampState;

    public EnumCodec.LampStateType Type {
        get { return lampStateType; }
        set { this.lampStateType = value; }
    }

    public ITokenCodec Payload {
        get { return lampState; }
        set { this.lampState = value; }
    }

    public LightSettings VlsPayload {
        get { return lampState as LightSettings; }
    }

    public ColorTemperatureSettings CctPayload {
        get { return lampState as ColorTemperatureSettings; }
    }

	public LampState() {
	}

	public LampState(EnumCodec.LampStateType type, ITokenCodec payload) {
		this.lampStateType = type;
		this.lampState = payload;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[GetSize()];
		Write(bytes, 0);
		return bytes;
	}

	public int Write(byte[] bytes, int offset) {
		offset = EnumCodec.WriteLampStateType(bytes, offset, Type);
		offset = Payload.Serialize(bytes, offset);
		return offset;
	}

	public static LampState Parse(byte[] bytes) {
		return ParseAt(bytes, 0);
	}

	public static LampState ParseAt(byte[] bytes, int offset) {
		LampState instance = new LampState();
		instance.ReadFrom(bytes, offset);
		return instance;
	}

	/// <summary>
	/// Returns the offset just past the bytes consumed. The type must be read first because it
	/// selects the payload class. A type other than the two handled leaves Payload as it was, which
	/// is null for an instance made by ParseAt, and consumes no payload bytes.
	/// </summary>
	public int ReadFrom(byte[] bytes, int offset) {
		offset = EnumCodec.ReadLampStateType(bytes, offset, out lampStateType);
		switch(this.Type) {
		case EnumCodec.LampStateType.kLampStateType_VLS:
			this.lampState = new LightSettings();
			offset = Payload.Deserialize(bytes, offset);
			break;
		case EnumCodec.LampStateType.kLampStateType_CCT:
			this.lampState = new ColorTemperatureSettings();
			offset = Payload.Deserialize(bytes, offset);
			break;
		}
		return offset;
	}
	public int GetSize() {
		int size = 0;
	    size += EnumCodec.GetLampStateTypeSize(Type);
	    size += Payload.SerialLength();
		return size;
	}

	public override string ToString() {
        string s = "{";
            s += "type: ";
            s += this.Type.ToString();
                s += ", ";
            s += "LampStateType: ";
            s += this.Payload.ToString();
                s += "}\n";
            return s;
    }
}
