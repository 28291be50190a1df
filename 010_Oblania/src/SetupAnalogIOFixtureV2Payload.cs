/*
 * Encodes a version tag followed by a body whose type depends on that tag. serialize and
 * serialLength dispatch to whatever SerializableBase object is set. deserialize must first read
 * the version to know which body type to create, so the default constructor leaves the body unset.
 * AsActionMessagePayload returns the body typed as DmxFixtureInfo, or null when it holds another
 * type.
 */
using System;

/**
Command structure for setting fixture settings for V2 fixtures.
*/
public class SetupAnalogIOFixtureV2Payload : SerializableBase
{
    private EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion payloadVersion;
    /// <summary>
    /// Typed as SerializableBase so the body type can vary with the version. serialize,
    /// serialLength and ToString call it without a type check.
    /// </summary>
    private SerializableBase actionMessagePayload;
    /**
    Version code for payload. Set to kSetupAnalogIOFixtureV2PayloadVersion_0.
    */
    public EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion PayloadVersion { get { return payloadVersion; } set { payloadVersion = value; } }
    public SerializableBase ActionMessagePayload { get { return actionMessagePayload; } set { actionMessagePayload = value; } }
    public DmxFixtureInfo AsActionMessagePayload { get { return actionMessagePayload as DmxFixtureInfo; } }
    public SetupAnalogIOFixtureV2Payload()
    {
    }
    public SetupAnalogIOFixtureV2Payload(EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion payloadVersion, SerializableBase actionMessagePayload)
    {
        this.payloadVersion = payloadVersion;
        this.actionMessagePayload = actionMessagePayload;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteAnalogIoFixtureV2PayloadVersion(_cgen_dest, _cgen_offset, this.PayloadVersion);
        _cgen_offset = this.ActionMessagePayload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static SetupAnalogIOFixtureV2Payload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static SetupAnalogIOFixtureV2Payload FromBytesAt(byte[] bytes, int offset)
    {
        var result = new SetupAnalogIOFixtureV2Payload(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadAnalogIoFixtureV2PayloadVersion(_cgen_src, _cgen_offset, out this.payloadVersion);
        // Only kSetupAnalogIOFixtureV2PayloadVersion_0 is handled: it creates a DmxFixtureInfo and
        // reads it right after the version. For any other value no body is read, the field keeps
        // its prior value, and the returned offset ends just after the version.
        switch (this.PayloadVersion)
        {
            case EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion.kSetupAnalogIOFixtureV2PayloadVersion_0:
                this.actionMessagePayload = new DmxFixtureInfo();
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += EnumCodec.SizeOfAnalogIoFixtureV2PayloadVersion(this.PayloadVersion);
        result += this.ActionMessagePayload.serialLength();
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "payloadVersion: ";
        result += this.PayloadVersion.ToString();
        result += ", ";
        result += "action_message_payload: ";
        result += this.ActionMessagePayload.ToString();
        result += "}\n";
        return result;
    }
}
